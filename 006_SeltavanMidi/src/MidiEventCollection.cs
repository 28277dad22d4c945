using System.Collections.Generic;

namespace Seltavan.Midi
{
    /// <summary>
    /// The tracks of a file, each a list of its events in order.
    /// </summary>
    public class MidiEventCollection : List<IList<MidiEvent>>
    {
    }
}
