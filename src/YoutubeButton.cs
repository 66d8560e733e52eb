/*
 * Shows or hides this button from the flag on KcYYxxq1232U522U293tfQlp when enabled and on each
 * OnResetYoutube event, and opens the stored URL when clicked.
 */
using Yd6245YtK518swqWs3048MiNi;

using UnityEngine;

public class YoutubeButton : MonoBehaviour {
    /// <summary>
    /// Unsubscribed only in OnDestroy, so a hidden button still hears the event and can be shown
    /// again.
    /// </summary>
    void Awake() {
        KcYYxxq1232U522U293tfQlp.OnResetYoutube += OnReset;
    }

    void OnEnable() {
        OnReset(KcYYxxq1232U522U293tfQlp.Youtube);
    }

    void OnReset(bool state) {
        gameObject.SetActive(state);
    }

    public void OpenUrlYouTube() {
        Application.OpenURL(MK3080GCY564aPQqTvC1727i.Struct.youtube);
    }

    void OnDestroy() {
        KcYYxxq1232U522U293tfQlp.OnResetYoutube -= OnReset;
    }
}
