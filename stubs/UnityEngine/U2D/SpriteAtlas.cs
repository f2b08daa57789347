// Stands in for Unity's UnityEngine.U2D.SpriteAtlas: the atlas art is not here, so each named sprite is a blank one (stand-in; see README).
namespace UnityEngine.U2D
{
    public class SpriteAtlas : Object
    {
        /// <summary>A new blank sprite named name, as Unity gives a clone per call.</summary>
        public Sprite GetSprite(string name)
        {
            Sprite s = Sprite.Create(new Texture2D(8, 8), new Rect(0f, 0f, 8f, 8f), default(Vector2));
            s.name = name;
            return s;
        }
    }
}
