/// <summary>
/// The lollipop (cupcake) booster stock, kept by GameConstan under "NumberCupcake".
/// </summary>
public static class SupportCupcake
{
    public static void AddNumberCupcake(int number)
    {
        GameConstan.AddNumberCupcake(number);
    }
}
