using UnityEngine;

/// <summary>
/// Plays the game's sound effects at NGUI's sound volume, so the sound button mutes them.
/// </summary>
public class SoundManager : MonoBehaviour
{
  public static SoundManager instance { get; private set; }

  private void Awake()
  {
    instance = this;
  }

  public void PlaySFX( AudioClip clip, float volume, float pitch )
  {
    NGUITools.PlaySound( clip, volume, pitch );
  }
}
