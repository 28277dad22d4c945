/*
 * Wraps one Android MediaPlayer behind IMediaPlayer. StartPlayer loads a file and starts playing
 * it, and Completion is raised both when playback ends on its own and when Stop is called.
 */
using System;
using Android.Media;
using Seltavan.Forms.Services;

namespace Seltavan.Droid.Utilities
{
    public class AndroidMediaPlayer : IMediaPlayer
    {
        private readonly MediaPlayer _player;


        public event EventHandler Completion;


        public AndroidMediaPlayer()
        {
            _player = new MediaPlayer();
            _player.Completion += Player_Completion;
        }


        public bool IsPlaying => _player.IsPlaying;

        public int CurrentPosition => _player.CurrentPosition;

        public int Duration => _player.Duration;


        public void StartPlayer(string filePath)
        {
            // Reset puts the player back to idle so a new data source can be set, even while a
            // previous file is playing or has finished.
            _player.Reset();

            _player.SetDataSource(filePath);

            // Prepare is synchronous, so StartPlayer returns only after the file is ready and
            // playback has started.
            _player.Prepare();
            _player.Start();
        }


        public void Stop()
        {
            // Completion is raised even when nothing was playing, so listeners handle Stop like a
            // natural end of playback.
            if (_player.IsPlaying) _player.Stop();

            Completion?.Invoke(this, EventArgs.Empty);
        }


        public void Pause()
        {
            if (!_player.IsPlaying) return;
            
            _player.Pause();
        }


        public void Play()
        {
            if (_player.IsPlaying) return;

            _player.Pause();
            _player.Start();
        }


        public void SeekTo(int position)
        {
            _player.SeekTo(position);
        }


        private void Player_Completion(object sender, EventArgs e)
        {
            Completion?.Invoke(this, EventArgs.Empty);
        }
    }
}
