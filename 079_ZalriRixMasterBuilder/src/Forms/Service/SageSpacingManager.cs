/*
 * Divides one fixed height among five lists, each tracked as a height and an item count.
 * SetListProperties and SetListValues for every index 0–4 must run first, since the array starts
 * with null slots. Expand, Collapse and MaximizeSection open and close lists, MoveSection shifts
 * height when a divider moves, Resize absorbs a new column height, and GetListHeights reads the
 * result back.
 */
using System;

namespace ZalriRix.MasterBuilder.Forms.Service
{
    internal class SpacingManager
    {
        /// <summary>
        /// Index 4 is the last list, which FillInTheGap, GetSpaceFromBottom, Resize and
        /// IsMouseInGrayArea treat specially.
        /// </summary>
        VitualList[] vLists = new VitualList[5];

        /// <summary>
        /// _minHeight is four rows plus 2 (82 for a row height of 20); _totalHeight is the height
        /// the lists share.
        /// </summary>
        public int _rowHeight, _minHeight, _totalHeight;

        /// <summary>
        /// Whole column height, the bottom limit GetSpaceFromBottom measures against.
        /// </summary>
        private int _mainHeight;

        internal void SetListProperties(int rowHeight, int mainHeight)
        {
            _rowHeight = rowHeight;
            _minHeight = (_rowHeight * 4 + 2);
            _totalHeight = mainHeight;
            _mainHeight = mainHeight;
        }

        internal void SetListValues(int index, int height, int items)
        {
            vLists[index] = new VitualList();
            vLists[index].Height = height;
            vLists[index].Items = items;
        }

        internal void AddItem(int index)
        {
            vLists[index].Items++;
        }

        internal void RemoveItem(int index)
        {
            vLists[index].Items--;
        }

        internal void MaximizeSection(int section)
        {
            // Zeroing every list first leaves the chosen one holding all of _totalHeight.
            for (int i = 0; i < vLists.Length; i++)
                vLists[i].Height = 0;

            vLists[section].Height = _totalHeight;
        }

        internal void Collapse(int hide)
        {
            vLists[hide].Height = 0;
        }

        internal void Expand(int show, int items)
        {
            // With row height 20, 3 items need max(60, 82) = 82 and 10 items need 200.
            int heightNeeded = Math.Max((items * _rowHeight), _minHeight);
            int difference = _totalHeight;
            int recovered = 0;

            for (int i = 0; i < vLists.Length; i++)
                difference -= vLists[i].Height;

            if (difference >= heightNeeded)
            {
                vLists[show].Height = heightNeeded;
                return;
            }

            // Short of free height: take surplus from other lists, then let HostileTakeover shrink
            // them further.
            recovered = RecoverHeight(show, heightNeeded);

            if (recovered >= heightNeeded)
            {
                vLists[show].Height = recovered;
                return;
            }

            vLists[show].Height = HostileTakeover(show, recovered, heightNeeded);
        }

        /// <summary>
        /// Trims the other lists one row at a time, from the last upward, while each stays above
        /// _minHeight; if that still falls short, the target gets whatever part of _totalHeight the
        /// lists leave unclaimed.
        /// </summary>
        private int HostileTakeover(int show, int recovered, int heightNeeded)
        {
            for (int i = vLists.Length - 1; i >= 0; i--)
            {
                if (i == show)
                    continue;

                while (vLists[i].Height - _rowHeight > _minHeight && recovered < heightNeeded)
                {
                    recovered += _rowHeight;
                    vLists[i].Height -= _rowHeight;
                }

                if (recovered >= heightNeeded)
                    break;
            }

            if (recovered < heightNeeded)
            {
                int totalViewableHeight = 0;

                for (int i = 0; i < vLists.Length; i++)
                    totalViewableHeight += vLists[i].Height;

                recovered = (_totalHeight - totalViewableHeight);
            }

            return recovered;
        }

        /// <summary>
        /// Asks the lists after show first, then the lists before it walking toward index 0, each
        /// time only for the remainder still needed.
        /// </summary>
        private int RecoverHeight(int show, int heightNeeded)
        {
            int recovered = 0;

            for (int i = (show + 1); (i < vLists.Length && recovered < heightNeeded); i++)
                recovered += RecoverUnusedHeight(i, heightNeeded - recovered, recovered);

            if (recovered < heightNeeded)
                for (int i = (show - 1); (i >= 0 && recovered < heightNeeded); i--)
                    recovered += RecoverUnusedHeight(i, heightNeeded - recovered, recovered);

            return recovered;
        }

        /// <summary>
        /// An open list keeps max(items × row, _minHeight) and gives up the excess, capped at
        /// heightNeeded: with row 20, 5 items and height 160, a request of 40 leaves 120 and
        /// returns 40, while a request of 80 leaves 100 and returns 60.
        /// </summary>
        private int RecoverUnusedHeight(int index, int heightNeeded, int recovered)
        {
            if (vLists[index].Height == 0) return 0;

            int extraSpace = 0;
            int leastNecessaryHeight = Math.Max((vLists[index].Items * _rowHeight), _minHeight);

            if (vLists[index].Height > leastNecessaryHeight)
            {
                extraSpace = (vLists[index].Height - leastNecessaryHeight);

                if (heightNeeded <= extraSpace)
                {
                    vLists[index].Height -= heightNeeded;
                    recovered = heightNeeded;
                }
                else
                {
                    recovered = (vLists[index].Height - leastNecessaryHeight);
                    vLists[index].Height = leastNecessaryHeight;
                }
            }

            return recovered;
        }

        /// <summary>
        /// A positive move grows the list at section - 1, so section must be at least 1, by
        /// compressing lists from section onward and then using blank space below lastLabel; a
        /// negative move compresses lists above section and adds the gain to section only if it is
        /// open.
        /// </summary>
        internal void MoveSection(int section, int move, int lastLabel)
        {
            int recovered = 0;

            if (move > 0)
            {
                for (int i = section; i < vLists.Length; i++)
                {
                    int compressed = CompressLower(i, move - recovered);
                    recovered += compressed;
                    vLists[section - 1].Height += compressed;

                    if (recovered >= move)
                        break;
                }

                while (recovered < move)
                {
                    int fromBottom = GetSpaceFromBottom(ref lastLabel, move - recovered);
                    recovered += fromBottom;

                    if (fromBottom > 0)
                        vLists[section - 1].Height += fromBottom;
                    else
                        break;
                }
            }
            else
            {
                for (int i = (section - 1); i >= 0; i--)
                {
                    int compressed = CompressUpper(i, move - recovered);
                    recovered += compressed;

                    if (vLists[section].Height > 0)
                        vLists[section].Height += Math.Abs(compressed);

                    if (Math.Abs(recovered) >= Math.Abs(move))
                        break;
                }
            }
        }

        /// <summary>
        /// Gives up at most amount and never goes below _minHeight: with min 82, height 120 and
        /// amount 50 it returns 38.
        /// </summary>
        private int CompressLower(int i, int amount)
        {
            int extraHeight = (vLists[i].Height - _minHeight);

            if (extraHeight <= 0)
                return 0;

            if (extraHeight >= amount)
            {
                vLists[i].Height -= amount;
                return amount;
            }
            else
            {
                int diff = extraHeight;
                vLists[i].Height -= diff;
                return diff;
            }
        }

        /// <summary>
        /// Same for a negative amount, returning the shrink as a negative number, so MoveSection
        /// compares magnitudes with Math.Abs.
        /// </summary>
        private int CompressUpper(int i, int amount)
        {
            int extraHeight = (vLists[i].Height - _minHeight);

            if (extraHeight <= 0)
                return 0;

            if (extraHeight >= Math.Abs(amount))
            {
                vLists[i].Height += amount;
                return amount;
            }
            else
            {
                int diff = -extraHeight;
                vLists[i].Height += diff;
                return diff;
            }
        }

        /// <summary>
        /// Hands out up to move from the gap between lastLabel and _mainHeight and advances
        /// lastLabel: _mainHeight 600, lastLabel 560 and move 50 return 40 and set lastLabel to
        /// 600, so the next call returns 0 and ends MoveSection's loop.
        /// </summary>
        private int GetSpaceFromBottom(ref int lastLabel, int move)
        {
            int spaceFromBottom = _mainHeight - lastLabel;

            if ((spaceFromBottom <= 0) || (vLists[4].Height > 0 && vLists[4].Height <= _minHeight))
                return 0;

            if (spaceFromBottom <= move)
            {
                move = spaceFromBottom;
            }

            lastLabel = (lastLabel + move);

            return move;
        }

        /// <summary>
        /// The result is floored at _minHeight, so the five heights can sum to more than
        /// _totalHeight.
        /// </summary>
        internal int FillInTheGap()
        {
            vLists[4].Height = _totalHeight;

            for (int i = 0; i < (vLists.Length - 1); i++)
                vLists[4].Height -= vLists[i].Height;

            vLists[4].Height = Math.Max(vLists[4].Height, _minHeight);

            return vLists[4].Height;
        }

        internal int[] GetListHeights()
        {
            int[] heights = new int[5];

            for (int i = 0; i < vLists.Length; i++)
                heights[i] = vLists[i].Height;
                
            return heights;
        }

        /// <summary>
        /// changeInHeight is how much the list area shrank. For example, old total 500, column 700
        /// and labels 150 give -50, so an open last list grows by 50; a shrink goes whole to the
        /// highest-index list that stays above _minHeight after losing it.
        /// </summary>
        internal void Resize(int columnHeight, int totalLabelHeights)
        {
            int heightDiff = columnHeight - totalLabelHeights;
            int changeInHeight = _totalHeight - heightDiff;

            if (changeInHeight < 0)
            {
                if (vLists[4].Height > 0)
                    vLists[4].Height -= changeInHeight;
            }
            else
            {
                for (int i = (vLists.Length - 1); i > -1; i--)
                {
                    if (vLists[i].Height - changeInHeight > _minHeight)
                    {
                        vLists[i].Height -= changeInHeight;
                        break;
                    }
                }
            }

            _totalHeight = heightDiff;
            _mainHeight = columnHeight;
        }

        /// <summary>
        /// True once mouseY is past the last list's bottom edge, measured from labelTop.
        /// </summary>
        internal bool IsMouseInGrayArea(int labelTop, int mouseY)
        {
            return (labelTop + vLists[4].Height) < mouseY;
        }
    }

    /// <summary>
    /// One list's height and item count, changed directly by SpacingManager.
    /// </summary>
    internal class VitualList
    {
        public int Height { get; set; }
        public int Items { get; set; }
    }
}
