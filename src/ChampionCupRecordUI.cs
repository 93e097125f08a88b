/*
 * Fills one row of a champion cup ranking from a HeatRecord: rank, start order, per-heat times up
 * to a given heat, a total or single-heat time, the behind time and a flag. Init stores the values
 * and plays a change animation when the row's country changes, then UpdateUI draws from the stored
 * state. A contryId of -1 marks the player's row, which uses the player's flag code, the larger
 * layout and the highlight color. Entrants with startOrder above 19 get no fourth-heat time, and
 * the row falls back to three heats.
 */
using UnityEngine;
using UnityEngine.UI;


public class ChampionCupRecordUI : MonoBehaviour {

  public Animator changeValAnim;
  public GameObject displayAnchor;

  public DCTab modeMarkTab;

  public Text rankNumText;
  public Text startOrderNumText;

  public Image flagImage;
  public Text flagNameText;
  
  public Text[] recordTimeText;
  public Text totalTimeText;

  public int milliSecondFontSize;

  public GameObject behindTimeObj;
  public Text behindTimeText;

  public GameObject playerRecordMark;
  public Image playerRecordColorImage;
  public Color normalRecordColor;
  public Color playerRecordColor;

  public LayoutElement layout;
  public Vector2 normalLayoutSize;
  public Vector2 playerLayoutSize;

  public bool totalDisplayHeatRecord;

  int rank;
  int startOrder;
  int heatNum;
  [HideInNormalInspector]
  public HeatRecord heatRecord;
  int displayMode;

  /// <summary>
  /// A null record hides the row only when displayAnchor is set; without a displayAnchor,
  /// heatRecord must not be null.
  /// </summary>
  public void Init(int heatNum, HeatRecord heatRecord, int mode = 0) {

    if(displayAnchor != null) {
      if(heatRecord == null) {
        displayAnchor.SetActive(false);
        return;
      }
      displayAnchor.SetActive(true);
    }

    this.rank = heatRecord.rankNum;
    this.startOrder = heatRecord.startOrder;
    this.heatNum = heatNum;

    if(changeValAnim != null) {
      // Compares against the previous record before this.heatRecord is overwritten. "change"
      // restarts on the first fill or when a different country's record lands in this row.
      if(this.heatRecord == null || (heatRecord != null && this.heatRecord.contryId != heatRecord.contryId)) {
        changeValAnim.Play("change", 0, 0f);
      }
    }


    this.heatRecord = heatRecord;
    this.displayMode = mode;

    UpdateUI();
  }

  public void UpdateUI() {
    if(rankNumText != null) {
      rankNumText.text = rank.ToString();
    }
    
    if(startOrderNumText != null) {
      // startOrder is zero-based, so it is shown plus one.
      startOrderNumText.text = (startOrder+1).ToString();
    }

    if(modeMarkTab != null) {
      modeMarkTab.TabSelect(displayMode);
    }

    // Columns up to heatNum show times and later ones show "-". For example, heatNum 1 fills
    // columns 0 and 1. Column 3 also shows "-" for startOrder 20 or more.
    if(recordTimeText != null) {
      for(int i = 0; i < recordTimeText.Length; i++) {
        if(i <= heatNum) {
          if(i == 3 && startOrder > 19) {
            recordTimeText[i].text = "-";
          }
          else {
            recordTimeText[i].text = DCUtility.GetSecString(heatRecord.record[i], milliSecondFontSize);
          }
        }
        else {
          recordTimeText[i].text = "-";
        }
      }
    }

    // Mode 2 replaces the total with a blue READY label. DCFontReplace is added only if it is
    // missing.
    if(displayMode == 2) {
      if(totalTimeText.GetComponent<DCFontReplace>() == null) {
        totalTimeText.gameObject.AddComponent<DCFontReplace>();
      }
      totalTimeText.text = string.Format("<color=blue>{0}</color>", Localization.Get("ready").ToUpper());

      if(behindTimeObj != null) {
        behindTimeObj.SetActive(false);
      }
      
    }
    else {
      // Normally sums times through heatNum. For heat 3 and startOrder above 19, it sums only
      // through heat 2.
      float time = heatRecord.SumOfTime(heatNum);
      if(heatNum == 3 && startOrder > 19) {
        time = heatRecord.SumOfTime(heatNum-1);
      }

      if(totalDisplayHeatRecord) {
        // The clamp keeps the index inside the record array; for example, heatNum 5 with four
        // records reads index 3.
        totalTimeText.text = DCUtility.GetSecString(heatRecord.record[Mathf.Clamp(heatNum, 0, heatRecord.record.Length-1)], milliSecondFontSize);
      }
      else {
        totalTimeText.text = DCUtility.GetTimeString(time, milliSecondFontSize);
      }

      if(behindTimeObj != null) {
        // Hidden for rank 1 or lower and for entrants who have no fourth heat.
        if(rank <= 1 || (heatNum == 3 && startOrder > 19)) {
          behindTimeObj.SetActive(false);
        }
        else {
          behindTimeObj.SetActive(true);
          behindTimeText.text = DCUtility.GetSecString(heatRecord.behindTime, milliSecondFontSize, true);
        }
      }

    }


    if(heatRecord.contryId == -1) {
      layout.minWidth = playerLayoutSize.x;
      layout.minHeight = playerLayoutSize.y;
      flagImage.sprite = Resources.Load<Sprite>(string.Format("flag/tex-flag-{0}", SettingData.Instance.nationFlagCode));
      if(flagNameText != null) {
        flagNameText.text = SettingData.Instance.nationFlagCode.ToUpper();
      }

      if(playerRecordMark != null) {
        playerRecordMark.SetActive(true);
      }

      if(playerRecordColorImage != null) {
        playerRecordColorImage.color = playerRecordColor;
      }
    }
    else {
      layout.minWidth = normalLayoutSize.x;
      layout.minHeight = normalLayoutSize.y;
      // contryId is cast to FlagCodeEnum, and its name is used as both the sprite suffix and the
      // label.
      flagImage.sprite = Resources.Load<Sprite>(string.Format("flag/tex-flag-{0}", (FlagCodeEnum)heatRecord.contryId));
      if(flagNameText != null) {
        flagNameText.text = ((FlagCodeEnum)heatRecord.contryId).ToString().ToUpper();
      }

      if(playerRecordMark != null) {
        playerRecordMark.SetActive(false);
      }

      if(playerRecordColorImage != null) {
        playerRecordColorImage.color = normalRecordColor;
      }
    }
  }
}
