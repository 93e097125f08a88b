/*
 * One player slot on versus screens, filled either with a level or with a finish rank and time,
 * plus name, flag and profile icon. The icon may not be loaded yet, so Update polls the game
 * service every 0.2 s from enable until an icon for the stored URL appears. It then sets the icon
 * once and stops.
 */
using UnityEngine;
using UnityEngine.UI;

// VS 호스트, 플레이어 슬롯
public class VSSlotInfo : MonoBehaviour
{
	public Image icon;
	public Image flagImage;
	public Text playerRank;
	public Text playerName;
	public Text playerValue;
	public Image bgImage;

	float nextIconUpdateTime;
	private string iconUrl = string.Empty;
	
	private bool isBot;

	//=========================================================================
	void OnEnable()
	{
		// Setting the poll time to now makes the next Update check right away. A value of -1, set
		// once the icon is found, stops polling.
		nextIconUpdateTime = Time.time;	
	}

	//=========================================================================
	public void SetVSPlayerNLevel(string name, int lv, string url, string flagCode, bool isBot)
	{
		this.isBot = isBot;
		playerName.text = name;
		// Levels are stored zero-based, so 0 shows as "Level 1".
		playerValue.text = string.Format("Level {0}", lv+1);
		iconUrl = url;

		// An empty or "undefined" flag code makes the flag fully transparent rather than inactive,
		// which keeps the layout unchanged.
		if (string.IsNullOrEmpty(flagCode) || flagCode == "undefined")
			flagImage.color = new Color(0.0f, 0.0f, 0.0f, 0.0f);
		else
		{
			flagImage.color = Color.white;
			flagImage.sprite = Resources.Load<Sprite>( string.Format("flag/tex-flag-{0}", flagCode) );
		}

		SetIcon(iconUrl);
	}

	//=========================================================================
	public void SetVSPlayerNTime(int rank, string name, float time, string url, string flagCode, bool isBot)
	{
		this.isBot = isBot;
		// Rounded to hundredths as a whole, as the other result screens do: 16.05 gives 16 and 05.
		int hundredths = Mathf.RoundToInt(time * 100f);
		int second = hundredths / 100;
		int milisecond = hundredths % 100;

		playerRank.text = rank.ToString();
		playerName.text = name;
		playerValue.text = string.Format("{0}<size=24>.{1:00}</size>", second, milisecond);
		iconUrl = url;

		if (string.IsNullOrEmpty(flagCode) || flagCode == "undefined")
			flagImage.color = new Color(0.0f, 0.0f, 0.0f, 0.0f);
		else
		{
			flagImage.color = Color.white;
			flagImage.sprite = Resources.Load<Sprite>( string.Format("flag/tex-flag-{0}", flagCode) );
		}

		SetIcon(iconUrl);
	}

	//=========================================================================
	public void SetBgColor()
	{
		bgImage.color = new Color(0.1f, 0.76f, 0.2f, 1.0f);
	}

	//=========================================================================
	void Update()
	{
		if (Time.time >= nextIconUpdateTime && nextIconUpdateTime > 0.0f)
		{
			if (GameServiceManager.Instance.GetProfileIcon(iconUrl) == null)
			{
				nextIconUpdateTime = Time.time + 0.2f;
			}
			else
			{
				nextIconUpdateTime = -1.0f;
				SetIcon(iconUrl);
			}
		}
	}

	//=========================================================================
	void SetIcon(string url)
	{
		// When no icon is cached for the URL, the current sprite is left as it is and Update keeps
		// polling.
		if (GameServiceManager.Instance.GetProfileIcon(url) != null)
		{
			icon.sprite = GameServiceManager.Instance.GetProfileIcon(url);
		}
	}

}
