/*
 * Computes paging for a list. The total page count comes from the item count and the rows per
 * page. The visible range of page links is the block of PageBlock pages that contains CurrentPage.
 * RowPerPage must be non-zero, or TotalPage throws on division.
 */
namespace Dorverix.CafeMessenger.Data.Info
{
	public class UnifiedBoxPageInfo
	{
		#region Properties

		public int RowPerPage
		{
			get;
			set;
		}
		public int TotalCnt
		{
			get;
			set;
		}

		public int PageBlock
		{
			get;
			set;
		}

		/// <summary>
		/// This is a ceiling division: 45 items at 10 per page give 5 pages.
		/// </summary>
		public int TotalPage
		{
			get
			{
				if (TotalCnt % RowPerPage == 0)
					return TotalCnt / RowPerPage;
				else
					return TotalCnt / RowPerPage + 1;
			}
		}
		public int CurrentPage
		{
			get;
			set;
		}

		/// <summary>
		/// With PageBlock 10, page 20 gives pre 1 and so starts at 11, and page 23 starts at 21.
		/// When all pages fit in one block, it starts at 1.
		/// </summary>
		public int ShowStartPage
		{
			get
			{
				if (TotalPage <= PageBlock)
				{
					return 1;
				}
				else
				{
					int pre;
					if (CurrentPage % PageBlock == 0)
					{
						pre = (CurrentPage / PageBlock) - 1;
					}
					else
					{
						pre = (CurrentPage / PageBlock);
					}
					return pre * PageBlock + 1;
				}
			}
		}

		/// <summary>
		/// This is the end of the same block, clamped to TotalPage. Page 23 with 25 pages gives
		/// part 3, and 30 is clamped to 25.
		/// </summary>
		public int ShowEndPage
		{
			get
			{
				if (TotalPage <= PageBlock)
				{
					return TotalPage;
				}
				else
				{
					int mod = (CurrentPage % PageBlock);
					int part;
					if (mod == 0)
					{
						part = CurrentPage / PageBlock;
					}
					else
					{
						part = (CurrentPage / PageBlock) + 1;
					}
					if (part * PageBlock < TotalPage)
					{
						return part * PageBlock;
					}
					else
					{
						return TotalPage;
					}
				}
			}
		}
		#endregion
	}
}
