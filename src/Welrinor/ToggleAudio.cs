/*
 * Turns the sibling AudioSource on or off, starts playback when it is turned on, and applies
 * initialValue on Awake.
 */
using UnityEngine;

namespace Welrinor
{
public class ToggleAudio : MonoBehaviour
{
 AudioSource audio;
 public bool initialValue=true;
 void Awake ()
 {
  audio = GetComponent<AudioSource> ();
  Toggle (initialValue);
 }

 public void Toggle (bool value)
 {
  if (audio != null) {
   if (audio.enabled ^ value) {
    audio.enabled = value;
   }
   if (value && !audio.isPlaying) {
    audio.Play ();
    audio.Play ();
   }

  }
 }
}
}
