// Stand-in for System.Speech.Synthesis, which Mono does not have: only the synthesizer's
// SpeakCompleted event and its arguments, which the program registers a handler on.
using System;

namespace System.Speech.Synthesis
{
    public class SpeechSynthesizer
    {
        public event EventHandler<SpeakCompletedEventArgs> SpeakCompleted;
    }

    public class SpeakCompletedEventArgs : EventArgs
    {
    }
}
