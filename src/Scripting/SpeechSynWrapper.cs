using System.Linq;
using System.Speech.Synthesis;

namespace TormeLia.Scripting
{
    // https://msdn.microsoft.com/en-us/library/system.speech.synthesis.speechsynthesizer(v=vs.110).aspx#Anchor_6
    internal class SpeechSynWrapper
    {
        // Need reference wrapper because SpeechSynthesizer cannot be evaluated from other threads
        public SpeechSynthesizer speechSyn; 
        public string lineToSpeak;


        public SpeechSynWrapper(SpeechSynthesizer speechSyn, string line)
        {
            // The speechSyn argument is ignored, and every wrapper creates its own synthesizer.
            this.speechSyn = new SpeechSynthesizer();
            this.lineToSpeak = line;
        }

    }
}
