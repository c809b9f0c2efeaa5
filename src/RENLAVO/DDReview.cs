namespace RENLAVO
{
    /// <summary>Rating goes through the channel's IDDRATE.</summary>
    public static class DDReview
    {
        static readonly IDDRATE rate = new DDHuoxingRate();

        public static void Review评论评星()
        {
            rate.Rate();
        }
    }
}
