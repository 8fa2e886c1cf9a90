/// <summary>
/// The one controller for ads in every scene: banners, and rewarded videos whose reward
/// (onVideoFinished) is given only when the video was watched to the end.
/// </summary>
public class AdsController {

    public delegate void OnVideoFinished();
    public OnVideoFinished onVideoFinished;

    private static AdsController instance;

    public static AdsController Instance() {
        if (instance == null) {
            instance = new AdsController();
        }
        return instance;
    }

    public void TryToShowVideoBanner() {
        AdNetwork.ShowRewardedVideo(finished => {
            if (finished && onVideoFinished != null) {
                onVideoFinished();
            }
        });
    }

    public void TryToShowLargeBanner() {
        AdNetwork.ShowBanner();
    }
}
