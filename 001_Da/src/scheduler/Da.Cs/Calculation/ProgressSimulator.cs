/*
 * Supplies small F# function values for progress code. One is a two-argument minimum suited to
 * folding a sequence of ints. The other maps an activity id to its value in a dictionary captured
 * at construction. The B classes behave the same as their unsuffixed counterparts.
 */
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Core;

namespace Da {
public static partial class Simulation
{
    [Serializable]
    internal sealed class MinFolder : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<int, int, int>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal MinFolder() {}

        /// <summary>
        /// When the two are equal it returns e2, which is the same int either way; folding 7, 3, 5
        /// yields 3.
        /// </summary>
        public override int Invoke(int e1, int e2) => (e1 < e2) ? e1 : e2;
        internal static readonly MinFolder Instance = new MinFolder();
    }

    [Serializable]
    internal sealed class MinRemainingBeforeStallLookup : FSharpFunc<int, int>
    {
        public Dictionary<int, int> actMinRemainingBeforeStall;

        [System.Diagnostics.DebuggerNonUserCode]
        internal MinRemainingBeforeStallLookup(Dictionary<int, int> actMinRemainingBeforeStall) {
            this.actMinRemainingBeforeStall = actMinRemainingBeforeStall;
        }

        /// <summary>
        /// A missing id throws KeyNotFoundException rather than yielding a default, and later
        /// changes to the captured dictionary are seen by this lookup.
        /// </summary>
        public override int Invoke(int act) => actMinRemainingBeforeStall[act];
    }

    [Serializable]
    internal sealed class MinFolderB : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<int, int, int>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal MinFolderB() {}

        public override int Invoke(int e1, int e2) => (e1 < e2) ? e1 : e2;
        internal static readonly MinFolderB Instance = new MinFolderB();
    }

    [Serializable]
    internal sealed class MinRemainingBeforeStallLookupB : FSharpFunc<int, int>
    {
        public Dictionary<int, int> actMinRemainingBeforeStall;
        
        [System.Diagnostics.DebuggerNonUserCode]
        internal MinRemainingBeforeStallLookupB(Dictionary<int, int> actMinRemainingBeforeStall) {
            this.actMinRemainingBeforeStall = actMinRemainingBeforeStall;
        }

        public override int Invoke(int act) => actMinRemainingBeforeStall[act];
    }
}
}
