using System.ComponentModel;

namespace Da
{
    public static partial class Types
    {
        public partial class GlobalActivityView
        {
            /// <summary>
            /// Handlers are kept by ev.Publish rather than by a field of this class, so that is
            /// where subscribers end up.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged
            {
                add => ev.Publish.AddHandler(value);
                remove => ev.Publish.RemoveHandler(value);
            }
        }
    }
}
