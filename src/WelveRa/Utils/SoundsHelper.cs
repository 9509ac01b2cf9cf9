/*
 * Plays WAV audio from a stream, logging failures instead of throwing, with a shortcut for the
 * bundled new-message sound.
 */
using System;
using System.IO;
using System.Media;
using WelveRa.Properties;

namespace WelveRa.Utils
{
  public class SoundsHelper
  {
    public static void Play(Stream stream)
    {
      try
      {
        var player = new SoundPlayer(stream);
        player.Play();
      }
      catch (Exception ex)
      {
        NLogHelper.Error("Sound play exception. Exception message:" + ex);
      }
    }

    public static void PlayNewRecieve()
    {
      Play(Resources.newrecieve);
    }
  }
}
