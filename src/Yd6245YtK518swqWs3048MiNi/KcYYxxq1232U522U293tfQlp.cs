using System;

namespace Yd6245YtK518swqWs3048MiNi {

    /// <summary>
    /// The YouTube flag. Setting it raises OnResetYoutube with the new value.
    /// </summary>
    public static class KcYYxxq1232U522U293tfQlp {

        static bool youtube = true;

        public static event Action<bool> OnResetYoutube;

        public static bool Youtube {
            get { return youtube; }
            set {
                youtube = value;
                if (OnResetYoutube != null) {
                    OnResetYoutube(value);
                }
            }
        }
    }
}
