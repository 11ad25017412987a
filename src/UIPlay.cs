/*
 * Play panel: shows current and best scores, pause and result overlays, and a sound toggle, and
 * returns to the home panel on request.
 */
using UnityEngine;

public class UIPlay : BaseBehaviour
{
  public GameObject pause;
  public GameObject result;

  public UIButton btnSound;

  public UILabel currentScore;
  public UILabel bestScore;

  public Stage stage { get; set; }
  private void Start()
  {
    pause.SetActive( false );

    if( 0 == NGUITools.soundVolume ) {
      btnSound.normalSprite = "Btn_Sound_Off";
    } else {
      btnSound.normalSprite = "Btn_Sound_On";
    }
  }

  private void OnEnable()
  {
    OnScoring();
  }

  public void BtnPause()
  {
    pause.SetActive( true );
    // Disabling each pending form's collider keeps the forms from being picked while paused;
    // BtnPlay re-enables them.
    for( int i = 0 ; i < stage.data.forms.Count ; ++i ) {
      var form = stage.data.forms[ i ];
      form.cCollider.enabled = false;
    }
  }

  public void BtnPlay()
  {
    pause.SetActive( false );
    for( int i = 0 ; i < stage.data.forms.Count ; ++i ) {
      var form = stage.data.forms[ i ];
      form.cCollider.enabled = true;
    }
  }

  public void BtnSound()
  {
    // Only a volume of exactly 1 turns sound off; any other value, such as 0, turns it back on at
    // 1.
    if( 1 == NGUITools.soundVolume ) {
      NGUITools.soundVolume = 0f;
      btnSound.normalSprite = "Btn_Sound_Off";
    } else {
      NGUITools.soundVolume = 1f;
      btnSound.normalSprite = "Btn_Sound_On";
    }
  }

  public void BtnHome()
  {
    // The score is reported before Stage.Clear, which resets it to 0.
    stage.social.SetScore( GameData.instance.currentScore );
    stage.social.ReportScore( GameData.instance.currentScore );

    stage.Clear();

    pause.SetActive( false );
    result.SetActive( false );
    stage.ui.ActiveHomeUI( true );
    stage.ui.ActivePlayUI( false );
  }

  public void ShowResult()
  {
    result.SetActive( true );
  }

  public void OnScoring()
  {
    currentScore.text = GameData.instance.currentScore.ToString();
    bestScore.text = GameData.instance.bestScore.ToString();
  }
}
