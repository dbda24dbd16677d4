// ReportUtils: the comparison of ConversionFactorInfo after its factor index.
using System.Collections;
using Microsoft.FSharp.Core;

namespace Da
{
    public static partial class ReportUtils
    {
        /// ConversionFactorInfo's comparison after its factor index: the factor before, after, then the calendar.
        internal static int eec(ConversionFactorInfo @this, ConversionFactorInfo obj, Unit unitVar) =>
            eed(LanguagePrimitives.GenericComparer, @this, obj, unitVar);

        internal static int eed(IComparer comp, ConversionFactorInfo @this, ConversionFactorInfo obj, Unit unitVar)
        {
            int c = @this.beforeFactor.CompareTo(obj.beforeFactor);
            if (c != 0) return c;
            c = @this.afterFactor.CompareTo(obj.afterFactor);
            return c != 0 ? c : @this.calId.CompareTo(obj.calId);
        }
    }
}
