/*
 * Static lookup tables and flags read across the game. Their initializers run once before first
 * use, and because they are mutable public statics, any runtime change is seen everywhere for the
 * rest of the process. Most tables are keyed by the rooms office, hospital, bathroom and gym, or
 * by the ball keys top1 to top10. The list-valued tables are read by position.
 */
using UnityEngine;
using System.Collections.Generic;

public static  class Settings
{
/*
		service Values
*/
public static Dictionary<int,int> basicActionsList = new Dictionary<int,int>()
	{
		{1,3},
		{2,3},
		{3,5},
		{4,7},
		{5,9},
		{6,11},
		{7,13},
		{8,16},
		{9,18},
		{10,21},
		{11,25},
		{12,27}
	};
	public static  bool adsLoaded= false;

	/// <summary>
	/// Each list has exactly three entries, so only indexes 0 to 2 are valid, and index 3 throws
	/// ArgumentOutOfRangeException.
	/// </summary>
	public static  Dictionary<string,List<float>> speedTable = new Dictionary<string, List<float>>(){
		{"office",new List<float>(){0f,3.6f,3.5f}},
		{"hospital",new List<float>(){3f,3.6f,4.0f}},
		{"bathroom",new List<float>(){3f,3.2f,3.2f}},
		{"gym",new List<float>(){3.2f,3.8f,3.6f}}
	};

	/// <summary>
	/// Keys 0, 1 and 2 each split 100 between d1 and d2, as 50/50, 55/45 and 60/40. Any other key
	/// throws KeyNotFoundException through the indexer.
	/// </summary>
	public static  Dictionary<int,Dictionary<string,int>> destek = new Dictionary<int,Dictionary<string,int>>(){
		{0,new Dictionary<string, int>(){
			{"d1",50},{"d2",50}
			}
		},
		{1,new Dictionary<string, int>(){
			{"d1",55},{"d2",45}
			}
		},
		{2,new Dictionary<string, int>(){
			{"d1",60},{"d2",40}
			}
		}
	};

	

	/// <summary>
	/// Covers only top1 to top5, whereas each per-room, per-index table in
	/// ballForceDetailedConstants also has top6, top7, top8 and top10.
	/// </summary>
	public static  Dictionary<string,float> ballForceConstants = new Dictionary<string, float>(){
		{"top1",1.7f},
		{"top2",4.3f},
		{"top3",14f},
		{"top4",0.58f},
		{"top5",14f}
	};

	/// <summary>
	/// A three-level lookup from room to index 0..2 to ball key; for example, ["gym"][2]["top3"] is
	/// 12. Every inner table holds the same nine keys, top1 to top8 plus top10, with no top9.
	/// </summary>
	public static  Dictionary<string,Dictionary<int,Dictionary<string,float>>> ballForceDetailedConstants = new Dictionary<string, Dictionary<int,Dictionary<string,float>>>(){
		{"office",new Dictionary<int,Dictionary<string,float>>(){
			{0,new Dictionary<string,float>(){
				{"top1",1.7f},
				{"top2",4.3f},
				{"top3",14f},
				{"top4",1.7f},
				{"top5",14f},
				{"top6",32f},
				{"top7",14f},
				{"top10",32f},
				{"top8",14f}
				}
			},
			{1,new Dictionary<string,float>(){
				{"top1",1.7f},
				{"top2",4.3f},
				{"top3",14f},
				{"top4",1.7f},
				{"top5",14f},
				{"top6",32f},
				{"top8",32f},
				{"top7",14f},
				{"top10",32f}
				}
			},
			{2,new Dictionary<string,float>(){
				{"top1",1.7f},
				{"top2",4.3f},
				{"top3",14f},
				{"top4",1.7f},
				{"top5",14f},
				{"top6",32f},
				{"top8",32f},
				{"top7",10f},
				{"top10",32f}
				}
			}
		}},
		{"bathroom",new Dictionary<int,Dictionary<string,float>>(){
			{0,new Dictionary<string,float>(){
				{"top1",1.7f},
				{"top2",4.4f},
				{"top3",14f},
				{"top4",1.7f},
				{"top5",14f},
				{"top6",32f},
				{"top8",14f},
				{"top7",14f},
				{"top10",32f}
				}
			},
			{1,new Dictionary<string,float>(){
				{"top1",1.7f},
				{"top2",4f},
				{"top3",14f},
				{"top4",1.7f},
				{"top5",14f},
				{"top6",32f},
				{"top8",14f},
				{"top7",14f},
				{"top10",32f}
				}
			},
			{2,new Dictionary<string,float>(){
				{"top1",1.7f},
				{"top2",3.1f},
				{"top3",14f},
				{"top4",1.7f},
				{"top5",14f},
				{"top6",32f},
				{"top8",14f},
				{"top7",14f},
				{"top10",32f}
				}
			}
		}},
		{"gym",new Dictionary<int,Dictionary<string,float>>(){
			{0,new Dictionary<string,float>(){
				{"top1",1.7f},
				{"top2",3.7f},
				{"top3",13f},
				{"top4",1.7f},
				{"top5",14f},
				{"top6",30f},
				{"top8",14f},
				{"top7",14f},
				{"top10",32f}
				}
			},
			{1,new Dictionary<string,float>(){
				{"top1",1.7f},
				{"top2",4f},
				{"top3",14f},
				{"top4",1.7f},
				{"top5",14f},
				{"top6",30f},
				{"top8",14f},
				{"top7",14f},
				{"top10",32f}
				}
			},
			{2,new Dictionary<string,float>(){
				{"top1",1.7f},
				{"top2",4f},
				{"top3",12f},
				{"top4",1.7f},
				{"top5",14f},
				{"top6",32f},
				{"top8",14f},
				{"top7",14f},
				{"top10",32f}
				}
			}
		}},
		{"hospital",new Dictionary<int,Dictionary<string,float>>(){
			{0,new Dictionary<string,float>(){
				{"top1",1.7f},
				{"top2",4.4f},
				{"top3",14.4f},
				{"top4",1.7f},
				{"top5",14f},
				{"top6",32f},
				{"top8",14f},
				{"top7",14f},
				{"top10",32f}
				}
			},
			{1,new Dictionary<string,float>(){
				{"top1",1.7f},
				{"top2",4.4f},
				{"top3",14.4f},
				{"top4",1.7f},
				{"top5",14f},
				{"top6",32f},
				{"top8",14f},
				{"top7",14f},
				{"top10",32f}
				}
			},
			{2,new Dictionary<string,float>(){
				{"top1",1.7f},
				{"top2",4.4f},
				{"top3",14.4f},
				{"top4",1.7f},
				{"top5",14f},
				{"top6",32f},
				{"top8",14f},
				{"top7",14f},
				{"top10",38f}
				}
			}
		}},
	};
	/// <summary>
	/// Uses the same nine ball keys as the detailed force tables. top9 is absent here and in
	/// ballStartupMass, so an indexer lookup of it throws even though speeds lists top9.
	/// </summary>
	public static  Dictionary<string,float> ballStartupScale = new Dictionary<string, float>()
		{{"top1", 12.21389f},{"top2",6.15471f},{"top3",2.148862f},{"top4", 6.077145f},{"top5",0.05833364f},{"top6",2f},{"top7",3f},{"top10",2.495498f},{"top8",4.339976f}};
	/// <summary>
	/// top5 to top10 share 10.058333, so only top1 to top4 differ.
	/// </summary>
	public static Dictionary<string,float> ballStartupMass = new Dictionary<string, float>()
		{{"top1", 1f},{"top2",3f},{"top3",10f},{"top4",1f},{"top5",10.058333f},{"top6",10.058333f},{"top7",10.058333f},{"top10",10.058333f},{"top8",10.058333f}};
	

	

	/// <summary>
	/// M_2 to M_12 cycle through easy, medium and hard in that order; M_1 and any key past M_12 are
	/// absent.
	/// </summary>
	public static  Dictionary<string,string> themePrevStrings = new Dictionary<string, string>(){
		{"M_2","easy"},
		{"M_3","medium"},
		{"M_4","hard"},
		{"M_5","easy"},
		{"M_6","medium"},
		{"M_7","hard"},
		{"M_8","easy"},
		{"M_9","medium"},
		{"M_10","hard"},
		{"M_11","easy"},
		{"M_12","medium"}
	};

	/// <summary>
	/// Dividing by 255f keeps the math in float, since integer 238/255 would give 0. All four rooms
	/// share the same color, about (0.933, 0.451, 0), with alpha defaulting to 1.
	/// </summary>
	public static Dictionary<string,Color> arrowColors = new Dictionary<string, Color>()
	{
		{"office",new Color(238/255f,115/255f,0)},
		{"bathroom",new Color(238/255f,115/255f,0)},
		{"gym",new Color(238/255f,115/255f,0)},
		{"hospital",new Color(238/255f,115/255f,0)}
	};

	/// <summary>
	/// Holds three values per room like speedTable, and office holds 1 in each slot.
	/// </summary>
	public static  Dictionary<string,List<float>> oranlar = new Dictionary<string, List<float>>(){
		{"office",new List<float>(){1f,1f,1f}},
		{"bathroom",new List<float>(){1.1023942f,1.1023942f,1.1023942f}},
		{"gym",new List<float>(){1.0999999f,1.4787508f,1.4787508f}},
		{"hospital",new List<float>(){1.3243653f,1.3243653f,1.2899072f}}
	};

	/// <summary>
	/// top1 to top4 hold two values and top5 to top10 hold four, so indexes 2 and 3 exist only for
	/// the latter.
	/// </summary>
	public static  Dictionary<string,List<float>> speeds = new Dictionary<string, List<float>>(){

		{"top1",new List<float>(){3f,2f}},
		{"top2",new List<float>(){0f,4f}},
		{"top3",new List<float>(){5f,0f}},
		{"top4",new List<float>(){0f,0f}},
		{"top5",new List<float>(){3f,0f,2.5f,3f}},
		{"top6",new List<float>(){3f,0f,2.5f,3f}},
		{"top7",new List<float>(){3f,0f,2.5f,3f}},
		{"top8",new List<float>(){3f,0f,2.5f,3f}},
		{"top9",new List<float>(){3f,0f,2.5f,3f}},
		{"top10",new List<float>(){3f,0f,2.5f,3f}}
	};
	public static string serverUrl = "http://gamecenter.example/realtoss/index.php";
	public static bool proVersion = false;
	public static string version="1.7";
	/*
		ADVERTISMENT SETTINGS
	*/
	public static string chartboost_android_appid="CHARTBOOST_ANDROID_APP_ID";
	public static string chartboost_android_secret="CHARTBOOST_ANDROID_APP_SIGNATURE";
	public static string chartboost_ios_appid="CHARTBOOST_IOS_APP_ID";
	public static string chartboost_ios_secret="CHARTBOOST_IOS_APP_SIGNATURE";

	public static string admob_android_publisgherId="ADMOB_ANDROID_AD_UNIT_ID";
	public static string admob_ios_publisgherId="ADMOB_IOS_AD_UNIT_ID";

}
