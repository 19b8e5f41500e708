using System.Collections.Generic;

namespace TellaRa
{
	/// <summary>
	/// Completion summary for one badge. GetMBStatus is the only way to build one here, so _done
	/// never exceeds _total.
	/// </summary>
	public class MeritBadgeStatus
	{
		int _done;
		int _total;

		// The requirement labels not yet done, in the badge's order.
		public List<string> ReqtsOpen { get; set; }

		// How much of the badge is done, e.g. "40%".
		public string Percent()
		{
			// A badge with no requirements gives an empty string instead of dividing by zero.
			if (_total == 0)
				return "";
			// Integer division truncates: 2 of 3 done gives "66%", not "67%".
			return (_done * 100 / _total).ToString() + "%";
		}

		// reqtList: the badge's requirement labels, comma separated ("1a,1b,2,...").
		// done: the labels done, each in backticks ("`1a``2`").
		// The callers always hand over the badge's own requirement list (and true), so number and year
		// are not needed to find it.
		public static MeritBadgeStatus GetMBStatus(string number, string year, string reqtList, string done, bool useReqtList)
		{
			MeritBadgeStatus status = new MeritBadgeStatus();
			status.ReqtsOpen = new List<string>();
			foreach (string reqt in reqtList.Split(','))
			{
				// A trailing or doubled comma gives an empty label. It is skipped so it does not
				// count toward the total.
				if (reqt == "")
					continue;
				status._total++;
				// The backticks keep "1" from matching inside "`1a`".
				if (done.Contains("`" + reqt + "`"))
					status._done++;
				else
					status.ReqtsOpen.Add(reqt);
			}
			return status;
		}
	}
}
