using System;

namespace ZalriRix.NumberUtilities
{
    public class MBNumber
    {
        #region TwipConversions
        /// <summary>
        /// A twip is 1/20 of a point, so an inch holds 1440. At 96 DPI one pixel is 1440 / 96 = 15
        /// twips.
        /// </summary>
        private const float TWIPS_PER_INCH = 1440.0F;

        /// <summary>
        /// One hidden form is created once, when the type is first used, and its Graphics is kept
        /// for the life of the process. Every conversion below reads DPI from it rather than from
        /// the control being drawn.
        /// </summary>
        private static System.Windows.Forms.Form _form = new System.Windows.Forms.Form();
        private static System.Drawing.Graphics _graphics = _form.CreateGraphics();

        /// <summary>
        /// TwipsPerPixelX = twips per pixel ratio in the X axis
        /// </summary>
        public static float TwipsPerPixelX()
        {
            // This is twips per pixel, not pixels per twip. At 120 DPI it gives 12.
            return TWIPS_PER_INCH / _graphics.DpiX;
        }

        /// <summary>
        /// Convert twips to screen pixels, in the Y axis.
        /// </summary>
        public static double TwipsToPixelsY(double twips)
        {
            float v = _graphics.DpiY;
            // Multiply before dividing. At 96 DPI, 1440 twips gives 96 pixels.
            return (twips * v / TWIPS_PER_INCH);
        }

        /// <summary>
        /// Convert twips to screen pixels, in the X axis.
        /// </summary>
        public static double TwipsToPixelsX(double twips)
        {
            float v = _graphics.DpiX;
            return (twips * v / TWIPS_PER_INCH);
        }

        /// <summary>
        /// Convert pixels to twips, in the Y axis.
        /// </summary>
        public static double PixelsToTwipsY(double pixels)
        {
            float v = _graphics.DpiY;
            // This is the inverse of TwipsToPixelsY. At 96 DPI, 10 pixels gives 150 twips.
            return (pixels * TWIPS_PER_INCH / v);
        }

        /// <summary>
        /// Convert pixels to twips, in the X axis.
        /// </summary>
        public static double PixelsToTwipsX(double pixels)
        {
            float v = _graphics.DpiX;
            return (pixels * TWIPS_PER_INCH / v);
        }
        #endregion TwipConversions

        /// <summary>
        /// Search table for number
        /// </summary>
        /// <param name="Start">Starting element</param>
        /// <param name="NumAry">The array</param>
        /// <param name="SchNum">The number to find</param>
        /// <param name="EndSch">Ending element</param>
        /// <returns>Element number of match else 0</returns>
        public static int Sch_Num_Dbl(int Start, double[] NumAry, double SchNum, int EndSch)
        {
            // A result of 0 means no match, so a match at element 0 looks the same as a miss.
            int notFound = 0;

            // Both Start and EndSch are inclusive. An EndSch past the array's last index throws
            // IndexOutOfRangeException before a later match is reached.
            for (int lvcnt = Start; lvcnt <= EndSch; lvcnt++)
            {
                if (SchNum == NumAry[lvcnt])
                {
                    int tmpret = lvcnt;
                    return tmpret;
                }
            }
            return notFound;
        }

        /// <summary>
        /// Swaps Long Values
        /// </summary>
        /// <param name="Num1">First number</param>
        /// <param name="Num2">Second number</param>
        /// <remarks>Swaps ByRef</remarks>
        public static void Swp_Num_Lng(ref int Num1, ref int Num2)
        {
            int Temp;

            Temp = Num1;
            Num1 = Num2;
            Num2 = Temp;
        }

        /// <summary>
        /// Swaps Double Values
        /// </summary>
        /// <param name="Num1">First number</param>
        /// <param name="Num2">Second number</param>
        /// <remarks>Swaps ByRef</remarks>
        public static void Swp_Num_Dbl(ref double Num1, ref double Num2)
        {
            double Temp;

            Temp = Num1;
            Num1 = Num2;
            Num2 = Temp;
        }

        /// <summary>
        /// Swaps Single Values
        /// </summary>
        /// <param name="Num1">First number</param>
        /// <param name="Num2">Second number</param>
        /// <remarks>Swaps ByRef</remarks>
        public static void Swp_Num_Sng(ref float Num1, ref float Num2)
        {
            float Temp;

            Temp = Num1;
            Num1 = Num2;
            Num2 = Temp;
        }

        /// <summary>
        /// Swaps Integer Values
        /// </summary>
        /// <param name="Num1">First number</param>
        /// <param name="Num2">Second number</param>
        /// <remarks>Swaps ByRef</remarks>
        public static void Swp_Num_Int(ref int Num1, ref int Num2)
        {
            int Temp;

            Temp = Num1;
            Num1 = Num2;
            Num2 = Temp;
        }

        /// <summary>
        /// Swaps Currency Values
        /// </summary>
        /// <param name="Num1">First number</param>
        /// <param name="Num2">Second number</param>
        /// <remarks>Swaps ByRef</remarks>
        public static void Swp_Num_Cur(ref decimal Num1, ref decimal Num2)
        {
            decimal Temp;

            Temp = Num1;
            Num1 = Num2;
            Num2 = Temp;
        }

        /// <summary>
        /// Search table for number
        /// </summary>
        /// <param name="NumAry">The array</param>
        /// <param name="SchNum">The number to find</param>
        /// <param name="EndSch">Ending element</param>
        /// <param name="MidSch">Start at</param>
        /// <returns>Element number of match else 0</returns>
        public static int Sch_Num_Int(int[] NumAry, int SchNum, int EndSch, int MidSch)
        {
            int lvcnt;

            // A positive MidSch searches backwards from MidSch down to EndSch. Otherwise the
            // search runs forwards from element 1.
            if (MidSch > 0)
            {
                // Raising EndSch from 0 to 1 keeps the backward loop off element 0, because 0 is
                // the not-found result.
                if (EndSch == 0)
                {
                    EndSch = 1;
                }

                for (lvcnt = MidSch; lvcnt >= EndSch; lvcnt--)
                {
                    if (SchNum == NumAry[lvcnt])
                    {
                        return lvcnt;
                    }
                }
            }
            else
            {
                // The forward search starts at 1, so element 0 is never compared.
                for (lvcnt = 1; lvcnt <= EndSch; lvcnt++)
                {
                    if (SchNum == NumAry[lvcnt])
                    {
                        return lvcnt;
                    }
                }
            }

            return 0;
        }

        /// <summary>
        /// Search table for number
        /// </summary>
        /// <param name="NumAry">The array</param>
        /// <param name="SchNum">The number to find</param>
        /// <param name="EndSch">Ending element</param>
        /// <returns>Element number of match else 0</returns>
        public static int Sch_Num_Int(int[] NumAry, int SchNum, int EndSch)
        {
            // Passing MidSch = 0 selects the forward search from element 1.
            return Sch_Num_Int(NumAry, SchNum, EndSch, 0);
        }

        /// <summary>
        /// Search table for number
        /// </summary>
        /// <param name="Start">Starting element</param>
        /// <param name="NumAry">The array</param>
        /// <param name="SchNum">The number to find</param>
        /// <param name="EndSch">Ending element</param>
        /// <returns>Element number of match else 0</returns>
        public static int Sch_Num_Lng(int Start, int[] NumAry, int SchNum, int EndSch)
        {
            int notFound = 0;

            for (int lvcnt = Start; lvcnt <= EndSch; lvcnt++)
            {
                if (SchNum == NumAry[lvcnt])
                {
                    int tmpret = lvcnt;
                    return tmpret;
                }
            }
            return notFound;
        }

        /// <summary>
        /// Search table for number
        /// </summary>
        /// <param name="Start">The starting element</param>
        /// <param name="NumAry">The array</param>
        /// <param name="SchNum">The number to find</param>
        /// <param name="EndSch">Ending element</param>
        /// <returns>Element number of match else 0</returns>
        public static int Sch_Num_Cur(int Start, decimal[] NumAry, decimal SchNum, int EndSch)
        {
            int notFound = 0;

            for (int lvcnt = Start; lvcnt <= EndSch; lvcnt++)
            {
                if (SchNum == NumAry[lvcnt])
                {
                    int tmpret = lvcnt;
                    return tmpret;
                }
            }
            return notFound;
        }

        /// <summary>
        /// Calculate a value to the absolute rounding rule in use.
        /// </summary>
        /// <param name="Num">Value to round</param>
        /// <param name="Rdd">Rounding rule (0, 2 or 3)</param>
        /// <returns>Rounded value</returns>
        public static decimal Rnd_Num(decimal Num, int Rdd)
        {
            decimal _Rnd_Num;
            _Rnd_Num = 0;

            string nStr = "";
            string wStr1 = "";
            string wStr2 = "";
            string wStr3 = "";
            int digit = 0;

            int dem_rem = 0;
            string three_str = "";

            // Any Rdd other than 0, 2 or 3 falls through and returns 0.
            switch (Rdd)
            {
                case 0:
                    // Rule 0 rounds to a whole number, away from zero, when the fraction exceeds
                    // .494. For example, 12.495 gives 13, 12.494 gives 12 and -3.6 gives -4. Zero
                    // takes the else branch, has no point and is returned as is.
                    if (Num > 0)
                    {
                        // The leading zero is stripped so that "0.7" becomes ".7". The text before
                        // the point is then empty and the fraction starts at the point.
                        nStr = RemoveLeadingZero(Num.ToString());
                        if (nStr.IndexOf('.') >= 0)
                        {
                            // This is the integer part only, as text without the sign of a "-0."
                            // value.
                            wStr1 = nStr.Substring(0, nStr.IndexOf('.'));
                            wStr2 = nStr.Substring(nStr.IndexOf('.'));
                            if (ZalriRix.StringUtilities.MBString.Str_Num_Val(wStr2) > 0.494M)
                            {
                                _Rnd_Num = ZalriRix.StringUtilities.MBString.Str_Num_Val(wStr1) + 1;
                            }
                            else
                            {
                                _Rnd_Num = ZalriRix.StringUtilities.MBString.Str_Num_Val(wStr1);
                            }
                        }
                        else
                        {
                            _Rnd_Num = Num;
                        }
                    }
                    else
                    {
                        nStr = RemoveLeadingZero(Num.ToString());
                        if (nStr.IndexOf('.') >= 0)
                        {
                            wStr1 = nStr.Substring(0, nStr.IndexOf('.'));
                            wStr2 = nStr.Substring(nStr.IndexOf('.'));
                            if (ZalriRix.StringUtilities.MBString.Str_Num_Val(wStr2) > 0.494M)
                            {
                                _Rnd_Num = ZalriRix.StringUtilities.MBString.Str_Num_Val(wStr1) - 1;
                            }
                            else
                            {
                                _Rnd_Num = ZalriRix.StringUtilities.MBString.Str_Num_Val(wStr1);
                            }
                        }
                        else
                        {
                            _Rnd_Num = Num;
                        }
                    }
                    break;

                // Rule 2 keeps two decimals and looks only at the third decimal digit, rounding
                // away from zero when it is 5 or more. For example, 4.125 gives 4.13 and 4.124
                // gives 4.12.
                case 2:
                    if (Num == 0)
                    {
                        _Rnd_Num = 0;
                    }
                    else if (Num > 0)
                    {
                        nStr = RemoveLeadingZero(Num.ToString());
                        if (nStr.IndexOf('.') >= 0)
                        {
                            // Zeros are padded on so that the third decimal digit exists even for
                            // a value like 4.5. "4.5" becomes "4.500000", which reads 4.50 with a
                            // third digit of 0.
                            nStr = nStr + "00000";
                            // This keeps everything up to and including two decimals. Later digits
                            // are ignored apart from the third.
                            wStr2 = nStr.Substring(0, nStr.IndexOf('.') + 3);
                            digit = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(nStr.Substring(nStr.IndexOf('.') + 3, 1));
                            if (digit <= 4)
                            {
                                _Rnd_Num = ZalriRix.StringUtilities.MBString.Str_Num_Val(wStr2);
                            }
                            else
                            {
                                _Rnd_Num = ZalriRix.StringUtilities.MBString.Str_Num_Val(wStr2) + 0.01M;
                            }
                        }
                        else
                        {
                            _Rnd_Num = Num;
                        }
                    }
                    else
                    {
                        nStr = RemoveLeadingZero(Num.ToString());
                        if (nStr.IndexOf('.') >= 0)
                        {
                            // The negative branch pads the same way, so the third decimal is
                            // always present after the point.
                            nStr = nStr + "000";
                            wStr2 = nStr.Substring(0, nStr.IndexOf('.') + 3);
                            digit = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(nStr.Substring(nStr.IndexOf('.') + 3, 1));
                            if (digit <= 4)
                            {
                                _Rnd_Num = ZalriRix.StringUtilities.MBString.Str_Num_Val(wStr2);
                            }
                            else
                            {
                                // Subtracting moves the result away from zero. For example, -2.346
                                // gives -2.35.
                                _Rnd_Num = ZalriRix.StringUtilities.MBString.Str_Num_Val(wStr2) - 0.01M;
                            }
                        }
                        else
                        {
                            _Rnd_Num = Num;
                        }
                    }
                    break;

                // Rule 3 chooses its result from the second digit after the point only. The first
                // decimal digit does not affect the branch.
                case 3:
                    nStr = RemoveLeadingZero(Num.ToString());
                    if (nStr.IndexOf('.') >= 0)
                    {
                        // Zeros are padded on so that the second decimal digit exists even when
                        // the point is followed by one digit or none.
                        dem_rem = int.Parse((nStr + "00").Substring(nStr.IndexOf('.') + 2, 1));
                        switch (dem_rem)
                        {
                            case 0:
                            case 1:
                            case 2:
                                three_str = nStr.Substring(0, nStr.IndexOf('.')) + ".0";
                                break;

                            case 3:
                            case 4:
                                three_str = nStr.Substring(0, nStr.IndexOf('.')) + ".15";
                                break;

                            case 5:
                            case 6:
                                three_str = nStr.Substring(0, nStr.IndexOf('.')) + ".30";
                                break;

                            case 7:
                            case 8:
                                three_str = nStr.Substring(0, nStr.IndexOf('.')) + ".45";
                                break;

                            case 9:
                                three_str = nStr.Substring(0, (nStr.IndexOf('.'))) + ".0";
                                break;
                        }
                        _Rnd_Num = ZalriRix.StringUtilities.MBString.Str_Num_Val(three_str);
                    }
                    else
                    {
                        _Rnd_Num = Num;
                    }
                    break;
            }

            return _Rnd_Num;
        }

        /// <summary>
        /// Turns "0.5" into ".5" and "-0.5" into "-.5". Any other string, including null, empty or
        /// a single character, is returned unchanged.
        /// </summary>
        private static string RemoveLeadingZero(string num)
        {
            if (num != null && num.Length > 1)
            {
                if (num.Substring(0, 1) == "-")
                {
                    // The length check keeps Substring(1, 2) from running past the end of a string
                    // like "-0".
                    if (num.Length > 2 && num.Substring(1, 2) == "0.")
                    {
                        return "-" + num.Substring(2);
                    }
                }
                else if (num.Substring(0, 2) == "0.")
                {
                    return num.Substring(1);
                }
            }

            return num;
        }

        /// <summary>
        /// Calculate the price and bill amounts from an entered dimension string
        /// </summary>
        /// <param name="Tmp">Dimension string</param>
        /// <param name="Rte">Rate</param>
        /// <param name="Brt">Bill Rate</param>
        /// <param name="Prc">Price</param>
        /// <param name="Bll">Bill</param>
        public static void Clc_Prc(string Tmp, decimal Rte, decimal Brt, ref string Prc, ref string Bll)
        {
            // Slots 1 to 3 hold the first, second and third dimensions. Slot 0 is never used, and
            // a dimension that is never parsed stays 0.
            decimal[] num = new decimal[4];

            int slash = 0;
            decimal feetInches;
            feetInches = 0;
            decimal feet;
            feet = 0;
            decimal multi;
            multi = 0;

            int index = ZalriRix.StringUtilities.MBString.Str_Ins_Tbl(0, Tmp, "xX-/");
            // A separator is accepted only within the first two characters.
            if (index > 0 && index < 3)
            {
                num[1] = ZalriRix.StringUtilities.MBString.Str_Num_Val(Tmp.Substring(0, Math.Min(Tmp.Length, index)));
                Tmp = Tmp.Substring(index + 1);
            }

            index = ZalriRix.StringUtilities.MBString.Str_Ins_Tbl(0, Tmp, "xX-/");
            if (index > 0 && index < 3)
            {
                num[2] = ZalriRix.StringUtilities.MBString.Str_Num_Val(Tmp.Substring(0, Math.Min(Tmp.Length, index)));
                Tmp = Tmp.Substring(index + 1);

                // A fraction such as "1/2" counts only when its slash is among the first seven
                // characters. The whole number before it is added to the fraction's value.
                slash = Tmp.IndexOf('/') + 1;
                if (slash > 0 && slash < 8)
                {
                    // These three characters are the fraction centred on the slash, such as "1/2".
                    string tmpStr = Tmp.Substring(slash - 2, 3);
                    feetInches = ZalriRix.StringUtilities.MBString.Evaluate(ref tmpStr);
                    feet = ZalriRix.StringUtilities.MBString.Str_Num_Val(Tmp.Substring(0, Math.Min(Tmp.Length, slash - 2)));
                    multi = feet + feetInches;
                }
                else
                {
                    slash = 0;
                }

                // A double-quote mark, or two single quotes in a row, marks the third dimension as
                // inches. The inches are divided by 12 to give feet.
                index = Tmp.IndexOf("\"") + 1;
                if (index == 0)
                {
                    string tmpStr = Convert.ToString('\'') + Convert.ToString('\'');
                    index = Tmp.IndexOf(tmpStr) + 1;
                }
                if (index > 0)
                {
                    if (slash == 0)
                    {
                        num[3] = ZalriRix.StringUtilities.MBString.Str_Num_Val(Tmp.Substring(0, index - 1)) / 12;
                    }
                    else
                    {
                        num[3] = multi / 12;
                    }
                }
                else if (slash == 0)
                {
                    // Without an inch mark, the third dimension is taken as feet.
                    num[3] = ZalriRix.StringUtilities.MBString.Str_Num_Val(Tmp);
                }
                else
                {
                    num[3] = multi;
                }
            }
            else
            {
                num[2] = ZalriRix.StringUtilities.MBString.Str_Num_Val(Tmp);
            }

            // Prc and Bll are left unchanged unless both of the first two dimensions are positive.
            if (num[1] > 0 && num[2] > 0)
            {
                if (num[3] > 0)
                {
                    // For example, rate 500 with 2, 4 and 10 gives 500 * 2 * 4 * 10 / 12000 =
                    // 3.333333, cut to six decimals by the format.
                    decimal Prc_Work = Rte * num[1] * num[2] * num[3] / 12000;
                    // With no zero placeholder the format drops trailing zeros, and a zero amount
                    // formats as an empty string.
                    Prc = Prc_Work.ToString("##########.######");

                    decimal Bll_Work = Brt * num[1] * num[2] * num[3] / 12000;
                    Bll = Bll_Work.ToString("##########.######");
                }
                else
                {
                    // Without a third dimension, only the first two are multiplied over the same
                    // 12000.
                    decimal Prc_Work = Rte * num[1] * num[2] / 12000;
                    Prc = Prc_Work.ToString("##########.######");

                    decimal Bll_Work = Brt * num[1] * num[2] / 12000;
                    Bll = Bll_Work.ToString("##########.######");
                }
            }
        }

        /// <summary>
        /// Convert Boolean values to numeric values.
        /// </summary>
        /// <param name="trueOrFalse">a Boolean value</param>
        /// <returns>1 for True and 0 for False</returns>
        public static int BoolStringToNumber(string trueOrFalse)
        {
            int _BoolStringToNumber;
            // A null argument throws NullReferenceException. Any text other than "true", in any
            // case and with any padding, gives 0.
            if (trueOrFalse.ToUpper().Trim() == "TRUE")
            {
                _BoolStringToNumber = 1;
            }
            else
            {
                _BoolStringToNumber = 0;
            }

            return _BoolStringToNumber;
        }

        /// <summary>
        /// This method takes the string representing the menu key
        /// of a selected node, and breaks it down into the three levels of menus.
        /// (typically called "m1", "m2" and "m3" in the code).
        /// </summary>
        /// <param name="key">node key</param>
        /// <param name="m1">will contain the first-level ID (m1)</param>
        /// <param name="m2">will contain the second-level ID (m2)</param>
        /// <param name="m3">will contain the third-level ID (m3)</param>
        public static void ConvertMenuKeyToLevelValues(string key, out int m1, out int m2, out int m3)
        {
            // The key is passed by ref, so each call works on what the previous call left behind.
            // The caller's own string is not changed.
            m1 = Convert.ToInt32(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref key, "-"));
            m2 = Convert.ToInt32(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref key, "-"));
            m3 = Convert.ToInt32(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref key, "-"));
        }
    }
}
