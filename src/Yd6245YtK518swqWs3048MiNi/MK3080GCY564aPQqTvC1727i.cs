namespace Yd6245YtK518swqWs3048MiNi {

    /// <summary>
    /// The company's settings.
    /// </summary>
    public static class MK3080GCY564aPQqTvC1727i {

        /// <summary>
        /// The company's addresses.
        /// </summary>
        public static class Struct {

            public static string youtube = "https://www.youtube.com/";
        }
    }
}
