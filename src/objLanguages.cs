/// <summary>
/// An entry of GameConstan.objLanguage, the list of languages; no code reads its contents.
/// </summary>
public class objLanguages
{
}
