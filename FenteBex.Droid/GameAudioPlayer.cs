/*
 * Plays looping background music with one MediaPlayer and named sound effects with a SoundPool,
 * behind IGameAudioPlayer. Both look up raw resources by reflection: the path's file name without
 * extension is read as a field of Resource.Raw, so "sound/door.wav" uses the field door, and a
 * name with no such field throws. Initialize must run before PrepareSeResource or PlaySe, since it
 * creates the pool and the name map. Music volume is clamped into 0..1 and kept across mute, which
 * only silences the player.
 */
using System.Collections.Generic;
using Android.App;
using Android.Media;

using EscapeGameFrameWork2;
using System.IO;
using System.Reflection;

[assembly: Xamarin.Forms.Dependency(typeof(FenteBex.Droid.GameAudioPlayer))]
namespace FenteBex.Droid
{
    public class GameAudioPlayer : IGameAudioPlayer
    {
        private const float MAX_VOLUME = 1.0f;
        private const float MIN_VOLUME = 0.0f;
        private const float DEFAULT_VOLUME = 0.5f;

        /// <summary>
        /// Holds the volume at the time music was muted; non-null means muted.
        /// </summary>
        private float? backupBgmVol;

        /// <summary>
        /// Last requested music volume, kept in 0..1; it reaches the player only while not muted.
        /// </summary>
        private float currentBgmVol = DEFAULT_VOLUME;


        private MediaPlayer bgmPlayer;
        /// <summary>
        /// Maps each sound effect name to its SoundPool sound id; emptied on each Initialize.
        /// </summary>
        private Dictionary<string, int> seSoundIdList;
        private SoundPool sePlayer;

        public bool IsBgmMuted
        {
            get
            {
                return backupBgmVol.HasValue;
            }

            set
            {
                // With no player yet the mute request is dropped, so IsBgmMuted stays false until
                // music is prepared.
                if (bgmPlayer == null)
                {
                    return;
                }

                if (value)
                {
                    // Muting again while muted just rewrites this with the same current volume.
                    backupBgmVol = currentBgmVol;
                    bgmPlayer.SetVolume(MIN_VOLUME, MIN_VOLUME);
                    return;
                }

                if (!backupBgmVol.HasValue)
                {
                    return;
                }

                // Unmute restores the current volume, including a value set while muted; the
                // following assignment clears the muted state.
                bgmPlayer.SetVolume(currentBgmVol, currentBgmVol);
                backupBgmVol = null;
            }
        }

        public bool IsSeMuted { get; set; }

        public double BgmVolume
        {
            get
            {
                return currentBgmVol;
            }

            set
            {
                // Clamp example: 1.5 stores 1.0, -0.2 stores 0.0, 0.3 stores 0.3.
                if (value > MAX_VOLUME)
                {
                    currentBgmVol = MAX_VOLUME;
                }
                else if (value < MIN_VOLUME)
                {
                    currentBgmVol = MIN_VOLUME;
                }
                else
                {
                    currentBgmVol = (float)value;
                }

                if (bgmPlayer == null)
                {
                    return;
                }

                // While muted only the stored level changes; the player stays silent until unmute
                // applies it.
                if (!backupBgmVol.HasValue)
                {
                    bgmPlayer.SetVolume(currentBgmVol, currentBgmVol);
                }
            }
        }

        /// <summary>
        /// Not clamped, unlike BgmVolume; PlaySe passes it straight to SoundPool as both channel
        /// volumes.
        /// </summary>
        public double SeVolume { get; set; } = DEFAULT_VOLUME;

        public double MaxVolume
        {
            get
            {
                return MAX_VOLUME;
            }
        }

        public double MinVolume
        {
            get
            {
                return MIN_VOLUME;
            }
        }

        public double DefaultVolume
        {
            get
            {
                return DEFAULT_VOLUME;
            }
        }

        public void Initialize()
        {
            if (sePlayer != null)
            {
                sePlayer.Release();
                sePlayer = null;
            }

            // At most two effects sound at once; the previous pool is released first so repeated
            // Initialize calls do not keep old pools.
            sePlayer = new SoundPool(2, Android.Media.Stream.Music, 0);

            if (seSoundIdList == null)
            {
                seSoundIdList = new Dictionary<string, int>();
            }

            seSoundIdList.Clear();
        }

        public void PrepareBgmResource(string resourcePath)
        {
            int id = (int)typeof(Resource.Raw)
                                .GetField(
                                          Path.GetFileNameWithoutExtension(resourcePath)
                                         )
                                .GetValue(null);

            // Each call releases the previous player and replaces it; while muted the new one
            // starts silent.
            bgmPlayer?.Release();
            bgmPlayer = MediaPlayer.Create(Application.Context, id);
            bgmPlayer.Looping = true;
            float volume = IsBgmMuted ? MIN_VOLUME : currentBgmVol;
            bgmPlayer.SetVolume(volume, volume);
        }

        public void PrepareSeResource(string name, string resourcePath)
        {
            int id = (int)typeof(Resource.Raw)
                                .GetField(
                                          Path.GetFileNameWithoutExtension(resourcePath)
                                         )
                                .GetValue(null);
            
            int soundId = sePlayer.Load(Application.Context, id, 0);
            // Dictionary.Add throws if the same name is prepared twice without an Initialize in
            // between.
            seSoundIdList.Add(
                            name,
                            soundId
                            );
        }

        public void PlayBgm()
        {
            bgmPlayer?.Start();
        }

        public void StopBgm()
        {
            // Pausing and seeking to 0 makes the next PlayBgm start the track from the beginning.
            bgmPlayer?.Pause();
            bgmPlayer?.SeekTo(0);
        }

        public void PlaySe(string name)
        {
            // Unknown names and muted effects are ignored without error.
            if (!seSoundIdList.ContainsKey(name))
            {
                return;
            }

            if (IsSeMuted)
            {
                return;
            }

            // Arguments after the two volumes: priority 1, no loop, normal playback rate.
            sePlayer.Play(
                          seSoundIdList[name],
                          (float)this.SeVolume,
                          (float)this.SeVolume,
                          1,
                          0,
                          1.0f
                          );
        }
    }
}
