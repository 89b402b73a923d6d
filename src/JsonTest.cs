/*
 * Round-trips three ranking records through Json.NET. Test serializes a list to a JSON string,
 * logs it, reads it back into new objects and logs each one through ToString.
 */
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;
using Parse;

public class JsonTest : MonoBehaviour
{
    /// <summary>
    /// Plain public auto-properties with the implicit parameterless constructor, which Json.NET
    /// uses to read and write each value by name.
    /// </summary>
    public class CelebrityRankingLocal
    {
        public int Celebrity
        {
            get;
            set;
        }

        public long Fans
        {
            get;
            set;
        }

        public long Fame
        {
            get;
            set;
        }

        public long Days
        {
            get;
            set;
        }

        public int Rank
        {
            get;
            set;
        }

        public override string ToString()
        {
            return string.Format("[CelebrityRanking: Celebrity={0}, Fans={1}, Fame={2}, Days={3}, Rank={4}]", Celebrity, Fans, Fame, Days, Rank);
        }
    }
    void Start()
    {
        Test();
    }

    void Test()
    {
        List<CelebrityRankingLocal> CelebrityRankingLocalList = new List<CelebrityRankingLocal>();
        // Days is never set, so it stays 0 and round-trips as 0. The first record logs as
        // [CelebrityRanking: Celebrity=1, Fans=100, Fame=100, Days=0, Rank=1].
        CelebrityRankingLocalList.Add(new CelebrityRankingLocal() { Rank = 1, Celebrity = 1, Fame = 100, Fans = 100 });
        CelebrityRankingLocalList.Add(new CelebrityRankingLocal() { Rank = 2, Celebrity = 2, Fame = 200, Fans = 200 });
        CelebrityRankingLocalList.Add(new CelebrityRankingLocal() { Rank = 3, Celebrity = 3, Fame = 300, Fans = 300 });

        string json = JsonConvert.SerializeObject(CelebrityRankingLocalList);
        Debug.Log(json);
        List<CelebrityRankingLocal> readBack = JsonConvert.DeserializeObject<List<CelebrityRankingLocal>>(json);
        foreach (var rank in readBack)
        {
            Debug.Log("rank = " + rank);
        }
    }
}
