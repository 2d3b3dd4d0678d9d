/*
 * Turns text codes entered by the player into progression or ad-setting changes, then reports the
 * result as a timed notification. EnterCode checks the input exactly against four fixed codes and
 * applies the matching change through PlayerService. It always calls Notify, so valid and invalid
 * input each produce exactly one notification. Progression edits are followed by SaveSession; the
 * ads switch goes through SetNoAds instead.
 */
using I2.Loc;

namespace PeldaNor {
  public class CodeService {

    private const string MESSAGE_CODE_APPLIED = "CodeService/CodeAppliedMessage";
    private const string MESSAGE_INVALID_CODE = "CodeService/InvalidCodeMessage";

    private const string CODE_DEV = "sz-braderio4";
    private const string CODE_RESET = "sz-reset";
    private const string CODE_NO_ADS = "sz-noads4";
    private const string CODE_ADS = "sz-ads";

    private readonly PlayerService playerService;
    private readonly GameEventBus gameEventBus;

    public CodeService(PlayerService playerService, GameEventBus gameEventBus) {
      this.playerService = playerService;
      this.gameEventBus = gameEventBus;
    }

    /// <summary>
    /// Matching uses case-sensitive string Equals, so other casing or extra whitespace counts as
    /// invalid. A null code throws before any notification is sent.
    /// </summary>
    public bool EnterCode(string code) {
      bool validCode = false;
      if (code.Equals(CODE_DEV)) {
        validCode = true;
        ApplyDevCode();
      } else if (code.Equals(CODE_RESET)) {
        validCode = true;
        ApplyResetCode();
      } else if (code.Equals(CODE_NO_ADS)) {
        validCode = true;
        ApplyAdsCode(false);
      } else if (code.Equals(CODE_ADS)) {
        validCode = true;
        ApplyAdsCode(true);
      }
      Notify(validCode, code);
      return validCode;
    }

    /// <summary>
    /// Edits the session's progression in memory, then saves it once at the end.
    /// </summary>
    private void ApplyDevCode() {
      playerService.Session().GetPlayerProgression().Combat.TutorialCompleted = true;
      playerService.Session().GetPlayerProgression().Combat.LastMissionUnlocked = 9999;
      playerService.Session().GetPlayerProgression().Currency.SetCurrentCredits(1000000);
      playerService.SaveSession();
    }

    private void ApplyResetCode() {
      playerService.Session().GetPlayerProgression().ResetUnitUpgrades();
      playerService.SaveSession();
    }

    /// <summary>
    /// The flag is inverted for SetNoAds, so ApplyAdsCode(false) turns no-ads on.
    /// </summary>
    private void ApplyAdsCode(bool adsEnabled) {
      playerService.SetNoAds(!adsEnabled);
    }

    /// <summary>
    /// Only the success message appends the entered code to the localized text. Both notifications
    /// last 2.5 seconds.
    /// </summary>
    private void Notify(bool valid, string code) {
      if (valid) {
        gameEventBus.NotificationEvent.Invoke(
          new TextNotification(
            LocalizationUtils.LocalizeOrKey(
              MESSAGE_CODE_APPLIED
            ) + code, 2.5f, NotificationSeverity.Information
          )
        );
      } else {
        gameEventBus.NotificationEvent.Invoke(
          new TextNotification(
            LocalizationUtils.LocalizeOrKey(
              MESSAGE_INVALID_CODE
            ), 2.5f, NotificationSeverity.Warning
          )
        );
      }
    }
  }
}
