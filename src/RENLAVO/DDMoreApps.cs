namespace RENLAVO
{
    /// <summary>"More apps" goes through the channel's IDDMoreApps.</summary>
    public static class DDMoreApps
    {
        static readonly IDDMoreApps moreApps = new DDHuoxingMoreapps();

        public static void Open()
        {
            moreApps.Open();
        }
    }
}
