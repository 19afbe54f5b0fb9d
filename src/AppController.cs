/*
 * Boots the app from a scene object. Start initializes analytics, activates Google Play Games
 * sign-in and shows the main menu, then plays the configured video with the menu's Show passed as
 * its callback. OnDestroy releases the analytics subscriptions, and Exit asks for confirmation
 * before quitting.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

using GooglePlayGames;

public class AppController : MonoBehaviour
{
    public string testVideoUrl;

    private const string EXIT_KEY = "EXIT_GAME_CONF";

    private void Start()
    {
        Analytics.Init();

        PlayGamesPlatform.Activate();
        // The authentication result is only logged; nothing after it waits for sign-in.
        Social.localUser.Authenticate(b => { Debug.LogFormat("Android social platform authenticate: {0}", b); });

        MonoSingletone<UIController>.Instance.mainMenuScreen.Show();
        MonoSingletone<VideoPlayer>.Instance.Play(testVideoUrl, MonoSingletone<UIController>.Instance.mainMenuScreen.Show);
    }

    private void OnDestroy()
    {
        Analytics.Dispose();
    }

    public void Exit()
    {
        MonoSingletone<UIController>.Instance.confirmationPanel.Show(() => Application.Quit(), null, EXIT_KEY);
    }
}
