// ReportUtils: the comparison of ConversionFactorInfo after its factor index.
using System.Collections;
using Microsoft.FSharp.Core;

namespace Da
{
    public static partial class ReportUtils
    {
        /// ConversionFactorInfo's comparison after its factor index: the factor before, after, then the calendar.
        internal static int CompareConversionFactorsAfterIndex(ConversionFactorInfo @this, ConversionFactorInfo obj, Unit unitVar) =>
            CompareConversionFactorsAfterIndexWith(LanguagePrimitives.GenericComparer, @this, obj, unitVar);

        internal static int CompareConversionFactorsAfterIndexWith(IComparer comp, ConversionFactorInfo @this, ConversionFactorInfo obj, Unit unitVar)
        {
            // Keys compare in order beforeFactor, afterFactor, then calId. The first nonzero
            // result decides, so two infos compare equal only when all three keys match.
            int c = @this.beforeFactor.CompareTo(obj.beforeFactor);
            if (c != 0) return c;
            c = @this.afterFactor.CompareTo(obj.afterFactor);
            return c != 0 ? c : @this.calId.CompareTo(obj.calId);
        }
    }
}
