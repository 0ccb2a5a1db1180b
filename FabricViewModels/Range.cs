using System;


namespace Fabric.ViewModels
{
    /**
     * \brief Represents the a range that can be applied to a static text view as a highlight
     */
    public class Range
    {
        /**
         * \brief Constructs a new range.
         */
        public Range(int start = -1, int length = -1)
        {
            // Both parameters default to -1, so a range built with no arguments is empty.
            Start = start;
            Length = length;
        }

        /**
         * \brief Start position of the range.
         */
        public int Start { get; set; }

        /**
         * \brief Length of the range.
         */
        public int Length { get; set; }

        /**
         * \brief End position of the range.
         */
        public int End
        {
            get
            {
                // A Start of -1 marks an empty range, so End is 0 in that case instead of Start +
                // Length.
                if (Start == -1)
                {
                    return 0;
                }

                return Start + Length;
            }
        }

        /**
         * \brief Is this range empty? 
         */
        public bool IsEmpty
        {
            get { return Start == -1; }
        }

        /**
         * \brief Helper method that creates a new range based on the position of a substring in a string.
         */
        public static Range OfSubstring(string full, string partial, StringComparison comparison = StringComparison.CurrentCulture)
        {
            // IndexOf gives -1 when partial is absent, so the result is then empty. Example:
            // "hello" and "ll" give Start 2, Length 2, End 4.
            return new Range(full.IndexOf(partial, comparison), partial.Length);
        }
    }
}
