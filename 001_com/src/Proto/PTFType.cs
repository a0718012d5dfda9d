namespace Proto
{
    /// <summary>A pay mode of the mall (MallMainView.currSelectPayMode): PTF_GIO is the other pay button's (1200), whose goods codes are the second table.</summary>
    public enum PTFType
    {
        PTF_GIO = 1200
    }
}
