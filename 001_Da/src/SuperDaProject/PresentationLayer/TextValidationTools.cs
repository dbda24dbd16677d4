using System;

namespace Da;
internal class TextValidationTools
{
    /******************************************************************************
     * Pure-code text validation tools module                                     *
     *                                                                            *
     * Text validation tools that don't require access to Windows Presentation.   *
     *                                                                            *
     ******************************************************************************/

    /// <summary>
    /// Checks if value is an acceptable costing decimal.
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public static bool IsValidCostingDecimal(string value)
    {
        if (decimal.TryParse(value, out decimal result))
        {
            // Check for the validation criteria
            var isPositive = result >= 0;
            var has2DecimalPlaces = decimal.Round(result, 2) == result;
            var isLessThan100Billion = result < 100_000_000_000;

            return isPositive && has2DecimalPlaces && isLessThan100Billion;
        }
        return false;
    }

    /// <summary>
    /// Checks if value is an acceptable non-negative (can be zero) number below 10^13.
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public static bool IsValidNonNegative2DecimalNumber(string value)
    {
        if (decimal.TryParse(value, out decimal result))
        {
            // Check for the validation criteria
            var inRange = result >= 0 && result < 1 * 10e12m;

            return inRange;
        }
        return false;
    }

    /// <summary>
    /// Checks if value is an acceptable cost per unit decimal.
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public static bool IsValidCostPerUnitDecimal(string value)
    {
        if (decimal.TryParse(value, out decimal result))
        {
            // Check for the validation criteria
            var t = Math.Abs(result);
            var inRange = 0.00000001m < t && t < 100000000000;

            return inRange;
        }
        return false;
    }

    /// <summary>
    /// Checks if value is an acceptable financial decimal.
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public static bool IsValidFinancialDecimal(string value)
    {
        if (decimal.TryParse(value, out decimal result))
        {
            // Check for the validation criteria
            var has2DecimalPlaces = decimal.Round(result, 2) == result;
            var isLessThan100Billion = result < 100_000_000_000;

            return has2DecimalPlaces && isLessThan100Billion;
        }
        return false;
    }

    /// <summary>
    /// Checks if value is a number that is not an acceptable weighting value.
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public static bool IsAnInvalidWeightingDecimal(string value)
    {
        if (decimal.TryParse(value, out decimal result))
        {
            // Check for the validation criteria
            var has2DecimalPlaces = decimal.Round(result, 2) == result;
            var isInZeroTo100InclusiveRange = result is >= 0 and <= 100;
            if (!has2DecimalPlaces || !isInZeroTo100InclusiveRange)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Checks if id value is valid.
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public static bool IsValidId(string value)
    {
        if (int.TryParse(value, out int result))
        {
            // Check for the validation criteria
            var isNonPositive = result <= 0;

            return !isNonPositive;
        }
        return false;
    }

    /// <summary>
    /// Checks if score value is valid (non-negative int).
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public static bool IsValidScore(string value)
    {
        if (int.TryParse(value, out int result))
        {
            // Check for the validation criteria
            var isPositive = result >= 0;

            return isPositive;
        }
        return false;
    }

    /// <summary>
    /// Checks if value is an acceptable non-negative integer.
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public static bool IsValidNonNegativeInteger(string value)
    {
        if (int.TryParse(value, out int result))
        {
            // Check for the validation criteria
            var isNonNegative = result >= 0;

            return isNonNegative;
        }
        return false;
    }

    /// <summary>
    /// Checks if value is an acceptable positive integer.
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public static bool IsValidPositiveInteger(string value)
    {
        if (int.TryParse(value, out int result))
        {
            // Check for the validation criteria
            var isPositive = result >= 1;

            return isPositive;
        }
        return false;
    }

}
