/*
 * Declares a player contract and a set of modifier-key flags that can be combined.
 */
using System;

namespace MyPlayer
{
    interface IPlayer
    {
        bool Open(string filename);
        void Close();
        void Play();
        void Pause();
       
        long Length { get; }
        long Seek { get; set; } 
        int Volume { get; set; }
    }

    /// <summary>
    /// Each value is a single bit, so Control | Shift is 6.
    /// </summary>
    [Flags]
    public enum ModifierKeys : uint
    {
        Alt = 1,
        Control = 2,
        Shift = 4,
        Win = 8
    }
}
