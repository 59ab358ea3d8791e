/*
 * Checks that UserSearchParameter works out its paging window from CurrentPage and PageSize, using
 * BaseSearchParameter.DefaultPageSize until a size is set.
 */
using PriraTia.LorriNix.Transfer.SearchParameter;
using Xunit;

namespace PriraTia.Tests
{
    public class SearchParameterTests
    {
        [Fact]
        public void PagingFiguresFollowTheCurrentPageAndTheDefaultPageSize()
        {
            var searchParameter = new UserSearchParameter { CurrentPage = 2 };

            Assert.Equal(BaseSearchParameter.DefaultPageSize, searchParameter.PageSize);
            // The window starts at CurrentPage times PageSize and ends one page later. So 20 and
            // 30 on page 2 mean a default size of 10, and a size of 25 moves the window to 50 and
            // 75.
            Assert.Equal(20, searchParameter.PageStart);
            Assert.Equal(30, searchParameter.PageEnd);

            searchParameter.PageSize = 25;
            Assert.Equal(50, searchParameter.PageStart);
            Assert.Equal(75, searchParameter.PageEnd);
        }
    }
}
