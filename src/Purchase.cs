/*
 * Plain data holders for store, server and leaderboard exchanges. Purchase, InAppResponseBO and
 * LeaderBoardNewsBo expose public fields, while AppInfo, FinalServerResponse and LeaderBoard wrap
 * private fields in get/set properties that do no checks. request and respons carry dictionaries.
 * FinalServerResponse starts with an empty respons whose Response dictionary already exists, so
 * callers can add to it at once. gangBO and LeaderboarRewardBO have no members.
 */
using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// Serializable marks the type so that serializers honoring this attribute can write and read its
/// public fields.
/// </summary>
[Serializable]
public class Purchase {
	public string orderId;
	public string packageName;
	public string productId;
	public long purchaseTime;
	public int purchaseState;
	public string developerPayload;
	public string purchaseToken;
}

public class request{
    /// <summary>
    /// call_params is created along with the object, so it is not null unless reassigned; its
    /// values are object, so any type can be stored.
    /// </summary>
    public System.Collections.Generic.Dictionary<string, object> call_params = new System.Collections.Generic.Dictionary<string, object>();
}
public class AppInfo
{
    /// <summary>
    /// Sets the numbers to zero and the market URL to an empty string; isUpdateAvailable, message
    /// and isResetLocalLists stay null until set.
    /// </summary>
    public AppInfo()
    {
        appId = 0;
        _appType = 0;
        _latestBuildNumber = 0;
        appURL = string.Empty;
    }

    private int _appId;
    private int _appType;
    private int _latestBuildNumber;
    private string appURL;
    /// <summary>
    /// Update availability and list reset are kept as strings, so callers compare text rather than
    /// booleans.
    /// </summary>
    private string _isUpdateAvailable;  
    private string _alertMessage;
    private string _clearList;
   

    public int appId
    {
        get
        {
            return _appId;
        }
        set
        {
            _appId = value;
        }
    }

    public int appType
    {
        get
        {
            return _appType;
        }
        set
        {
            _appType = value;
        }
    }

    public int latestBuildNumber
    {
        get
        {
            return _latestBuildNumber;
        }
        set
        {
            _latestBuildNumber = value;
        }
    }

    /// <summary>
    /// marketURL is the public name for the private appURL field.
    /// </summary>
    public string marketURL
    {
        get
        {
            return appURL;
        }
        set
        {
            appURL = value;
        }
    }

    public string isUpdateAvailable
    {
        get
        {
            return _isUpdateAvailable;
        }
        set
        {
            _isUpdateAvailable = value;
        }
    }

    public string message
    {
        get
        {
            return _alertMessage;
        }
        set
        {
            _alertMessage = value;
        }
    }

    public string isResetLocalLists
    {
        get
        {
            return _clearList;
        }
        set
        {
            _clearList = value;
        }
    }
}
public class FinalServerResponse
{
    private respons _ServerResponse;
    
   
    public FinalServerResponse()
	{
        // Response gets a new dictionary here, so ServerResponse.Response can be used right after
        // construction; assigning ServerResponse replaces both.
        _ServerResponse = new respons();
        _ServerResponse.Response = new System.Collections.Generic.Dictionary<string, string>();
 	}

    public respons ServerResponse
    {
        set
        {
            _ServerResponse = value;
        }
        get
        {
            return _ServerResponse;
        }
    }
 
}
[Serializable]
public class InAppResponseBO
{
    /// <summary>
    /// gangId is a long and CashInHand a double, so they hold values beyond int range or with
    /// fractions.
    /// </summary>
    public long gangId;
    public String status;
    public int gold;
    public double CashInHand;
}
public class LeaderBoard
{
    
    /// <summary>
    /// Only the three reward lists are created here; ListGang comes from its field initializer,
    /// while ArrListOfGangBO starts null.
    /// </summary>
    public LeaderBoard()
    {
        WeeklyRewardLeaderBoard = new System.Collections.Generic.List<LeaderboarRewardBO>();
        dilyRewardLeaderBoard = new System.Collections.Generic.List<LeaderboarRewardBO>();
        MonthlyRewardLeaderBoard = new System.Collections.Generic.List<LeaderboarRewardBO>();
    }
   
    private int _limitSize;
    private int _type;
	private System.Collections.ArrayList _arrListOfGangBO;

	private int _leaderBoardCategory;
	private string _name;
	private int _count;
	private int _UserPosition;
	/// <summary>
	/// The user total and the remaining-seconds values are doubles, so fractional values pass
	/// through unchanged.
	/// </summary>
	private double _totalUserCount;
    private double _WeeklyRemainingSeconds;
    private double _dailyRemainingSeconds;
	private double _MonthlyRemainingSeconds;
	private System.Collections.Generic.List<gangBO> _listGang = new System.Collections.Generic.List<gangBO>();
    private System.Collections.Generic.List<LeaderboarRewardBO> _dilyRewardLeaderBoard;
    private System.Collections.Generic.List<LeaderboarRewardBO> _WeeklyRewardLeaderBoard;
    private System.Collections.Generic.List<LeaderboarRewardBO> _MonthlyRewardLeaderBoard;
    /// <summary>
    /// The four top-percent values are longs, and no ordering between them is enforced.
    /// </summary>
    private long _Top1Percent;
    private long _Top5Percent;
    private long _Top20Percent;
    private long _Top50Percent;

	

	public int leaderBoardCategory {
		get {
			return _leaderBoardCategory;
		}
		set {
			_leaderBoardCategory = value;
		}
	}
	public string name {
		get {
			return _name;
		}
		set {
			_name = value;
		}
	}
	public int count {
		get {
			return _count;
		}
		set {
			_count = value;
		}
	}
	public int UserPosition {
		get {
			return _UserPosition;
		}
		set {
			_UserPosition = value;
		}
	}
	public double TotalUserCount {
		get {
			return _totalUserCount;
		}
		set {
			_totalUserCount = value;
		}
	}
	
	public System.Collections.Generic.List<gangBO> ListGang {
		get {
			return _listGang;
		}
		set {
			_listGang = value;
		}
	}

	public int LimitSize {
		get {
			return _limitSize;
		}
		set {
			_limitSize = value;
		}
	}
	public int Type {
		get {
			return _type;
		}
		set {
			_type = value;
		}
	}
	
	public System.Collections.ArrayList ArrListOfGangBO {
		get {
			return _arrListOfGangBO;
		}
		set {
			_arrListOfGangBO = value;
		}
	}
	public double WeeklyRemainingSeconds {
		get {
			return _WeeklyRemainingSeconds;
		}
		set {
			_WeeklyRemainingSeconds = value;
		}
	}
	public double dailyRemainingSeconds {
		get {
			return _dailyRemainingSeconds;
		}
		set {
			_dailyRemainingSeconds = value;
		}
	}
	
	public double MonthlyRemainingSeconds {
		get {
			return _MonthlyRemainingSeconds;
		}
		set {
			_MonthlyRemainingSeconds = value;
		}
	}
	public System.Collections.Generic.List<LeaderboarRewardBO> dilyRewardLeaderBoard{
		get {
			return _dilyRewardLeaderBoard;
		}
		set {
			_dilyRewardLeaderBoard = value;
		}
	}
	public System.Collections.Generic.List<LeaderboarRewardBO> WeeklyRewardLeaderBoard{
		get {
			return _WeeklyRewardLeaderBoard;
		}
		set {
			_WeeklyRewardLeaderBoard = value;
		}
	}
	public System.Collections.Generic.List<LeaderboarRewardBO> MonthlyRewardLeaderBoard{
		get {
			return _MonthlyRewardLeaderBoard;
		}
		set {
			_MonthlyRewardLeaderBoard = value;
		}
	}
	
	public long Top1Percent {
		get {
			return _Top1Percent;
		}
		set {
			_Top1Percent = value;
		}
	}
	
	public long Top5Percent {
		get {
			return _Top5Percent;
		}
		set {
			_Top5Percent = value;
		}
	}
	
	public long Top20Percent {
		get {
			return _Top20Percent;
		}
		set {
			_Top20Percent = value;
		}
	}
	public long Top50Percent {
		get {
			return _Top50Percent;
		}
		set {
			_Top50Percent = value;
		}
	}

}
public class respons
{
    /// <summary>
    /// Response is not created here; it stays null unless something sets it, as FinalServerResponse
    /// does.
    /// </summary>
    public System.Collections.Generic.Dictionary<string, string> Response;
}
/// <summary>
/// Status code to message, as the server reports it.
/// </summary>
public class ResponseStatus
{
    /// <summary>
    /// info is created with the object and maps int codes to strings; Dictionary.Add with a code
    /// already present throws, while the indexer overwrites.
    /// </summary>
    public System.Collections.Generic.Dictionary<int, string> info = new System.Collections.Generic.Dictionary<int, string>();
}
public class gangBO
{
}
public class LeaderboarRewardBO
{
}
/// <summary>
/// A leaderboard news item; its category picks how RewardPopupHandler shows the reward.
/// </summary>
public class LeaderBoardNewsBo
{
    public string newsTitle;
    public string news;
    /// <summary>
    /// newscategory, gold and cash are doubles, so any fraction in a received number is kept;
    /// itemid is an int.
    /// </summary>
    public double newscategory;
    public double gold;
    public double cash;
    public int itemid;
}
