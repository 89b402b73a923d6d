/*
 * Parse object for one celebrity's ranking row: the celebrity as an int, fan and fame totals and a
 * day count as longs, its rank, and a pointer to the top fan's user.
 */
using Parse;

[ParseClassName("ParseRanking")]
public class ParseRanking : ParseObject {
	
	[ParseFieldName ("celebrity")]
	public int Celebrity {
		get { return GetProperty<int> ("Celebrity"); }
		set { SetProperty<int> (value, "Celebrity"); }
	}
	
	[ParseFieldName ("fans")]
	public long Fans {
		get { return GetProperty<long> ("Fans"); }
		set { SetProperty<long> (value, "Fans"); }
	}
	
	[ParseFieldName ("fame")]
	public long Fame {
		get { return GetProperty<long> ("Fame"); }
		set { SetProperty<long> (value, "Fame"); }
	}
	
	[ParseFieldName ("days")]
	public long Days {
		get { return GetProperty<long> ("Days"); }
		set { SetProperty<long> (value, "Days"); }
	}
	
	[ParseFieldName ("rank")]
	public int Rank {
		get { return GetProperty<int> ("Rank"); }
		set { SetProperty<int> (value, "Rank"); }
	}
	
	/// <summary>
	/// The user's data is filled in only when the query includes topFan, as ParseRankingDownloader
	/// does.
	/// </summary>
	[ParseFieldName ("topFan")]
	public WelrinorUser TopFan {
		get { return GetProperty<WelrinorUser> ("TopFan"); }
		set { SetProperty<WelrinorUser> (value, "TopFan"); }
	}
	
	/// <summary>
	/// Formats every field for logging; TopFan prints through the user's own ToString.
	/// </summary>
	public override string ToString ()
	{
		return string.Format ("[CelebrityRanking: Celebrity={0}, Fans={1}, Fame={2}, Days={3}, Rank={4}, TopFan={5}]", Celebrity, Fans, Fame, Days, Rank, TopFan);
	}
	
}
