/*
 * Abstraction over a platform media player. StartPlayer loads a file, the other methods control
 * playback and seeking, and Completion signals the end.
 */
using System;

namespace Seltavan.Forms.Services
{
    public interface IMediaPlayer
    {
        event EventHandler Completion;
        int Duration { get;}
        int CurrentPosition { get; }
        bool IsPlaying { get; }
        void StartPlayer(string filePath);
        void Stop();
        void Pause();
        void Play();
        void SeekTo(int position);
    }
}
