/*
 * Builds two integer vectors once, when the type is first initialized: one with the values 0, 1, 2
 * and so on, and one with 0, -1, -2 and so on. Each loop writes those values into an array from
 * Drarotro.Scheduling.Calendars, and the vector is then loaded from that array.
 */
#pragma warning disable 1591

namespace App
{
  internal static
  class VectorIndexTables
  {
    internal static readonly
    global::System.Numerics.Vector<int> AscendingIndexVector;

    internal static readonly
    int[] AscendingBuffer;

    internal static readonly
    global::System.Numerics.Vector<int> NegativeIndexVector;

    internal static readonly
    int[] NegatedBuffer;

    internal static
    int SharedCounter;

    static
    VectorIndexTables()
    {
      VectorIndexTables.AscendingBuffer
      = global::Microsoft.FSharp.Collections.ArrayModule.ZeroCreate<int>(global::System.Numerics.Vector<int>.Count);
      {
        int i = 0;
        int[] table;
        // The array is fetched again on each pass, and the loop stops at its own length.
        while (i < (table = global::Drarotro.Scheduling.Calendars.IncreasingArray).Length)
        {
          table[i] = i;
          i = i + 1;
        }
      }
      VectorIndexTables.AscendingIndexVector
      = new global::System.Numerics.Vector<int>(global::Drarotro.Scheduling.Calendars.IncreasingArray);
      VectorIndexTables.NegatedBuffer
      = global::Microsoft.FSharp.Collections.ArrayModule.ZeroCreate<int>(global::System.Numerics.Vector<int>.Count);
      {
        int i = 0;
        int[] table;
        while (i < (table = global::Drarotro.Scheduling.Calendars.DecreasingArray).Length)
        {
          // With four entries, this loop writes 0, -1, -2, -3.
          table[i] = -i;
          i = i + 1;
        }
      }
      VectorIndexTables.NegativeIndexVector
      = new global::System.Numerics.Vector<int>(global::Drarotro.Scheduling.Calendars.DecreasingArray);
    }
  }
}
