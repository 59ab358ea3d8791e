/*
 * Holds zero-based paging state shared by every search parameter and derives a row window from the
 * page number and size.
 */
namespace PriraTia.LorriNix.Transfer.SearchParameter
{
    public class BaseSearchParameter
    {
        public static int DefaultPageSize = 10;

        private int pageSize;

        private int currentPage;

        public int CurrentPage
        {
            get
            {
                return this.currentPage;
            }
            set
            {
                this.currentPage = value;
            }
        }

        public int PageSize
        {
            // Zero means unset and falls back to DefaultPageSize, a mutable static shared by all
            // instances. Negative sizes pass through unchanged.
            get
            {
                if (this.pageSize != 0)
                {
                    return this.pageSize;
                }
                return DefaultPageSize;
            }
            set
            {
                this.pageSize = value;
            }
        }

        public int PageStart
        {
            get
            {
                // Page 2 with size 10 gives start 20 and end 30; the end is always one page past
                // the start.
                return this.currentPage * this.PageSize;
            }
        }

        public int PageEnd
        {
            get
            {
                return (this.currentPage + 1) * this.PageSize;
            }
        }
    }
}
