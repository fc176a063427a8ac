/*
 * Handles clicks for every main-menu button that carries this script, choosing the action by the
 * clicked object's name. Each click first plays a close sound for back buttons or a normal one
 * otherwise. It then finds the MainPage under the MainMenuContainer tag to switch left-side
 * panels, refresh their contents and play the panel animation. Other buttons toggle stored
 * settings, change language, log in or out of Facebook, open web pages, or load a scene after
 * setting GameManager.modeGame.
 */
using Facebook;
using Prime31;
using System;
using System.Collections.Generic;
using UnityEngine;

public class MainMenu : MonoBehaviour
{
    private int isSensorControl;
    private static Dictionary<string, int> loginParameters;
    private static Action<P31Error> loginErrorCallback;

    void OnClick()
    {
        // Stage Back Button only gets this sound; the switch below has no case for it.
        if (gameObject.name == "backBtn" || gameObject.name.Equals("Stage Back Button")) {
            AudioManager.Instance.PlayOneShotWithClip(AudioManager.Instance.buttonCloseAudio_pop2_2);
        }
        else{
            AudioManager.Instance.PlayOneShotWithClip(AudioManager.Instance.buttonAudio_pop1_2);
        }

        // Looked up on every click, so an object tagged MainMenuContainer with a MainPage
        // component must be present in the scene.
        MainPage mainPage = GameObject.FindGameObjectWithTag("MainMenuContainer").GetComponent<MainPage>();
        Animation animation = mainPage.menuLeftView.GetComponent<Animation>();
        switch (gameObject.name)
        {

            // Panel cases show the panel first, fill it from the current settings or profile, then
            // play the left-view animation.
            case "optionBtn":
                mainPage.ShowLeftMenuWithName("Options");
                mainPage.SetSound();
                mainPage.SetMusic();
                mainPage.SetControl();
                mainPage.SetLanguage();
                mainPage.SetFaceBookLoginOrLogout();
                animation.Play();
                break;
            case "profileBtn":
                mainPage.ShowLeftMenuWithName("Profile");
                mainPage.FillProfileData();
                animation.Play();
                break;
            case "helpBtn":
                mainPage.ShowLeftMenuWithName("Help");
                animation.Play();
                break;
            case "creditBtn":
                mainPage.ShowLeftMenuWithName("Credit");
                animation.Play();
                break;
            case "TournamentBtn":
                OnBtnTouramentClicked();
                break;
            case "TimeAttackBtn":
                FlurryAgent.Instance.logEvent("TimeAttack Game");
                FlurryAgent.Instance.onPageView();

                // Records that time attack was played before leaving for StageScene.
                if (PlayerInfo.INSTANCE.GetInfo(PlayerInfo.InfoType.LEVEL) >= 0)
                {
                    PlayerPrefs.SetInt("isPlayedTimeAttack", 1);
                    Application.LoadLevel("StageScene");
                }
                break;
            case "FreeBtn":
                TaskLoader.Instance.ShowAdsToGetFreeDiamond();
                break;
            case "GiftBtn":
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.melvifen.candymeleon");
                break;
            case "LikeBtn":
                Application.OpenURL("https://www.facebook.com/Melvifen");
                break;
            case "FlowTwitterBtn":
                Application.OpenURL("https://twitter.com/Melvifen");
                break;
            case "SoundBtn":
                // Each toggle flips a stored 0/1 value through PlayerInfo, then redraws that
                // button so it matches the saved state.
                if (PlayerInfo.INSTANCE.GetInfo(PlayerInfo.InfoType.SOUND_STATE) == 0)
                {
                    PlayerInfo.INSTANCE.SetInfo(PlayerInfo.InfoType.SOUND_STATE, 1, true);
                }
                else
                {
                    PlayerInfo.INSTANCE.SetInfo(PlayerInfo.InfoType.SOUND_STATE, 0, true);
                }
                mainPage.SetSound();
                break;
            case "ControlBtn":
                if (PlayerInfo.INSTANCE.GetInfo(PlayerInfo.InfoType.SENSOR_CONTROL_MODE) == 0)
                {
                    PlayerInfo.INSTANCE.SetInfo(PlayerInfo.InfoType.SENSOR_CONTROL_MODE, 1, true);
                }
                else
                {
                    PlayerInfo.INSTANCE.SetInfo(PlayerInfo.InfoType.SENSOR_CONTROL_MODE, 0, true);
                }
                mainPage.SetControl();
                break;
            case "MusicBtn":
                if (PlayerInfo.INSTANCE.GetInfo(PlayerInfo.InfoType.MUSIC_STATE) == 0)
                {
                    PlayerInfo.INSTANCE.SetInfo(PlayerInfo.InfoType.MUSIC_STATE, 1, true);
                }
                else
                {
                    PlayerInfo.INSTANCE.SetInfo(PlayerInfo.InfoType.MUSIC_STATE, 0, true);
                }
                // Audio playback is updated from the new music state before the button is redrawn.
                AudioManager.Instance.SetPlayAudio();
                mainPage.SetMusic();
                break;
            case "LanguageBtn":
                UniversalBarManager.INSTANCE.ChangeToNextLanguage();
                // Mission names are refreshed right after the language switch so they show in the
                // new language.
                MissionModelCal.INSTANCE.FindOrUpdateActiveMissionNamesAndStatus();
                mainPage.SetLanguage();
                break;
            case "FacebookBtn":
                UILabel loginLogoutFbBtn = gameObject.GetComponentInChildren<UILabel>();
                // Login or logout is chosen by comparing the label with localized text, so the
                // label must show the current language's Login or Logout string.
                if (loginLogoutFbBtn.text.Equals(Localization.Localize("Login")))
                {
                    System.Action refreshLoginButton = 
                        () => {
                                            
                                            mainPage.SetFaceBookLoginOrLogout();
                                         }
                    ;

                    System.Action<P31Error> failCallback = (P31Error error) => {
                                                                  
                                              }
                    ;
                    // Logs in when the SDK is initialized, otherwise starts initialization; the
                    // label is refreshed immediately after this call.
                    if (FB.IsInitialized) FacebookAPI.Instance.LoginEnter(); else FacebookAPI.Instance.DoInit();
                    refreshLoginButton();
                }
                else if (loginLogoutFbBtn.text.Equals(Localization.Localize("Logout")))
                {
                    FB.Logout();
                    mainPage.SetFaceBookLoginOrLogout();
                }
                break;
            case "TutorialBtn":
                // Mode 2 is set before the scene loads; the tournament button uses mode 1 instead.
                GameManager.modeGame = 2;
                Application.LoadLevel("MainGame");
                break;
            case "TermsOfUseBtn":
                Application.OpenURL("http://docs.google.com/gview?embedded=true&url=http://static.melvifen.com/legal/Terms_of_Use.pdf");
                break;
            case "PrivacyBtn":
                Application.OpenURL("http://docs.google.com/gview?embedded=true&url=http://static.melvifen.com/legal/Privacy_Policy.pdf");
                break;
            case "backBtn":
                // Returns to the main menu panel and shows the mission panel again.
                mainPage.ShowLeftMenuWithName("Menu");
                MissionManager.Instance.thePanel.gameObject.SetActive(true);
                break;
        }

    }

    void OnBtnTouramentClicked()
    {
        // Mode 1 is also the mode GetSkinXPBonusPercent requires for the level skin bonus.
        GameManager.modeGame = 1;//Endless mode

        Application.LoadLevel("TouramentScene");
    }
}
