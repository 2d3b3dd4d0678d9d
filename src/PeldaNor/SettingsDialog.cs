/*
 * Manages language, sound and music settings and opens a code-entry dialog. Awake wires every
 * control and creates a hidden EnterCodeDialog under the parent canvas. Show syncs the language
 * highlight with the LocalizationManager and the two toggles with GameInstance's mute flags.
 * Toggle changes are written back inverted, as mute flags. A music change also stops, sets up and
 * starts the music system again.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

namespace PeldaNor
{
    public class SettingsDialog : MonoBehaviour
    {
        /// <summary>
        /// These language codes are assigned directly to LocalizationManager.CurrentLanguageCode.
        /// </summary>
        private const string ENGLISH = "en";
        private const string SPANISH = "es";

        [Header("Component")]
        [SerializeField]
        private Button englishButton;
        [SerializeField]
        private Button spanishButton;
        [SerializeField]
        private Toggle soundToggle;
        [SerializeField]
        private Toggle musicToggle;
        [SerializeField]
        private Button backButton;
        [SerializeField]
        private Button enterCodeButton;
        [Header("Configuration")]
        [SerializeField]
        private Sprite selectedLanguageSprite;
        [SerializeField]
        private Sprite normalLanguageSprite;

        private EnterCodeDialog instancedEnterCodeDialog;

        private void Awake()
        {
            englishButton.onClick.AddListener(OnEnglishButtonClicked);
            spanishButton.onClick.AddListener(OnSpanishButtonClicked);
            soundToggle.onValueChanged.AddListener(OnSoundValueChanged);
            musicToggle.onValueChanged.AddListener(OnMusicValueChanged);
            backButton.onClick.AddListener(OnBackButtonClicked);
            enterCodeButton.onClick.AddListener(OnEnterCodeButtonClicked);

            // Needs a Canvas among the parents. One code dialog is created per SettingsDialog, and
            // it starts inactive.
            instancedEnterCodeDialog = Instantiate(Context.UiPrefabRepository.enterCodeDialog, GetComponentInParent<Canvas>().transform, false);
            instancedEnterCodeDialog.gameObject.SetActive(false);
        }

        public void Show()
        {
            AnalyticsTracker.TrackEvent("SettingsDialog Show");
            gameObject.SetActive(true);

            SetLanguageButtonSprite();

            // Assigning isOn triggers onValueChanged when the value differs. That handler writes
            // back the same mute state that was just read, so nothing changes.
            soundToggle.isOn = !GameInstance.Instance().IsAudioMuted();
            musicToggle.isOn = !GameInstance.Instance().IsMusicMuted();
        }

        public void Hide()
        {
            AnalyticsTracker.TrackEvent("SettingsDialog Hide");
            gameObject.SetActive(false);
        }

        private void SetLanguage(string language)
        {
            LocalizationManager.CurrentLanguageCode = language;
            // The true argument asks LocalizeAll to force a refresh of every localized component
            // under the new language.
            LocalizationManager.LocalizeAll(true);

            // For mobile platforms, reload current scene makes some dialog images change correctly 
            // http://forum.infinity-tools.net/index.php?topic=423.0
            // well... it also resets the game ¬¬
            if (Application.isMobilePlatform)
            {
                Context.SceneLoader.ReloadCurrentScene();
            }
        }

        private void SetLanguageButtonSprite()
        {
            // Any code other than "es" highlights English, so an unlisted language shows English
            // as selected.
            if (LocalizationManager.CurrentLanguageCode == SPANISH)
            {
                englishButton.image.sprite = normalLanguageSprite;
                spanishButton.image.sprite = selectedLanguageSprite;
            } 
            else
            {
                englishButton.image.sprite = selectedLanguageSprite;
                spanishButton.image.sprite = normalLanguageSprite;
            }
        }


        private void OnEnglishButtonClicked()
        {
            SetLanguage(ENGLISH);
            SetLanguageButtonSprite();
        }

        private void OnSpanishButtonClicked()
        {
            SetLanguage(SPANISH);
            SetLanguageButtonSprite();
        }

        private void OnSoundValueChanged(bool value)
        {
            GameInstance.Instance().SetAudioMuted(!value);
        }

        private void OnMusicValueChanged(bool value)
        {
            GameInstance.Instance().SetMusicMuted(!value);
            // Uses the first MusicSystem registered in the world. If none is registered, only the
            // saved flag changes. Otherwise the system is stopped, set up and started again after
            // the flag is saved.
            MusicSystem musicSystem = Context.World.Systems.OfType<MusicSystem>().FirstOrDefault();
            if (musicSystem != null)
            {
                musicSystem.Stop();
                musicSystem.SetUp();
                musicSystem.Start();
            }
        }

        private void OnBackButtonClicked()
        {
            Hide();
        }

        private void OnEnterCodeButtonClicked()
        {
            instancedEnterCodeDialog.Show();
        }
    }
}
