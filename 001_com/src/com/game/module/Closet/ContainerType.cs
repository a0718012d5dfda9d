namespace Com.Game.Module.Closet
{
    /// <summary>Kinds of item cell ItemManager.InitItemToObj builds; the wardrobe uses the forging cell.</summary>
    public enum ContainerType
    {
        FORGE_CONTAINER = 1,
    }
}
