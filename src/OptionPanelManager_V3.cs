using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// オプションパネル管理クラス
/// </summary>
public class OptionPanelManager_V3 : MonoBehaviour
{  
    /// <summary>
    /// BGM値
    /// </summary>
    public float bgmValue;

    /// <summary>
    /// SE値
    /// </summary>
    public float seValue;

    /// <summary>
    /// VOICE値
    /// </summary>
    public float voiceValue;
   
    /// <summary>
    /// イベントスキップスイッチ
    /// </summary>
    public bool eventSkipSwitch;

    /// <summary>
    /// バトルメニュースキップスイッチ
    /// </summary>
    public bool battleMenuSwitch;

    /// <summary>
    /// 公式情報表示スイッチ
    /// </summary>
    public bool noticeSwitch;
   
    /// <summary>
    /// ハロガチャ告知スイッチ
    /// </summary>
    public bool haroSaleSwitch;

    /// <summary>
    /// SRガチャ告知スイッチ
    /// </summary>
    public bool srSaleSwitch;

    /// <summary>
    /// URガチャ告知スイッチ
    /// </summary>
    public bool urSaleSwitch;

    /// <summary>
    /// LB限定ガチャ告知スイッチ
    /// </summary>
    public bool lbSaleSwitch;

    /// <summary>
    /// 音量操作パネル切替用ON
    /// </summary>
    [SerializeField]
    private Toggle soundToggleON;

    /// <summary>
    /// 音量操作パネル切替用OFF
    /// </summary>
    [SerializeField]
    private Toggle soundToggleOFF;

    /// <summary>
    /// BGMボリュームスライダー
    /// </summary>
    [SerializeField]
    private Slider bgmSlider;

    /// <summary>
    /// BGMマスクパネル
    /// </summary>
    [SerializeField]
    private GameObject bgmMaskPanel;

    /// <summary>
    /// BGM選択アニメーション
    /// </summary>
    [SerializeField]
    private GameObject bgmAnimation;

    /// <summary>
    /// SEボリュームスライダー
    /// </summary>
    [SerializeField]
    private Slider seSlider;

    /// <summary>
    /// SEマスクパネル
    /// </summary>
    [SerializeField]
    private GameObject seMaskPanel;

    /// <summary>
    /// SE選択アニメーション
    /// </summary>
    [SerializeField]
    private GameObject seAnimation;

    /// <summary>
    /// VOICEボリュームスライダー
    /// </summary>
    [SerializeField]
    private Slider voiceSlider;

    /// <summary>
    /// VOICEマスクパネル
    /// </summary>
    [SerializeField]
    private GameObject voiceMaskPanel;

    /// <summary>
    /// VOICE選択アニメーション
    /// </summary>
    [SerializeField]
    private GameObject voiceAnimation;
      
    /// <summary>
    /// イベントスキップ切替用ON
    /// </summary>
    [SerializeField]
    private Toggle eventSkipToggleON;
 
    /// <summary>
    /// イベントスキップ切替用OFF
    /// </summary>
    [SerializeField]
    private Toggle eventSkipToggleOFF;

    /// <summary>
    /// バトルメニュー切替用ON
    /// </summary>
    [SerializeField]
    private Toggle eventBattleMenuON;

    /// <summary>
    /// バトルメニュー切替用OFF
    /// </summary>
    [SerializeField]
    private Toggle eventBattleMenuOFF;
    
    /// <summary>
    /// 公式情報表示切替用ON
    /// </summary>
    [SerializeField]
    private Toggle noticeToggleON;

    /// <summary>
    /// 公式情報表示切替用OFF
    /// </summary>
    [SerializeField]
    private Toggle noticeToggleOFF;
    
    /// <summary>
    /// ハロガチャ告知切替用ON
    /// </summary>
    [SerializeField]
    private Toggle haroSaleToggleON;

    /// <summary>
    /// ハロガチャ告知切替用OFF
    /// </summary>
    [SerializeField]
    private Toggle haroSaleToggleOFF;
    
    /// <summary>
    /// SRガチャ告知切替用ON
    /// </summary>
    [SerializeField]
    private Toggle srSaleToggleON;

    /// <summary>
    /// SRガチャ告知切替用OFF
    /// </summary>
    [SerializeField]
    private Toggle srSaleToggleOFF;

    /// <summary>
    /// URガチャ告知切替用ON
    /// </summary>
    [SerializeField]
    private Toggle urSaleToggleON;

    /// <summary>
    /// URガチャ告知切替用OFF
    /// </summary>
    [SerializeField]
    private Toggle urSaleToggleOFF;

    /// <summary>
    /// LB限定ガチャ告知切替用ON
    /// </summary>
    [SerializeField]
    private Toggle lbSaleToggleON;

    /// <summary>
    /// LB限定ガチャ告知切替用OFF
    /// </summary>
    [SerializeField]
    private Toggle lbSaleToggleOFF;

    /// <summary>
    /// サウンドミュート切換
    /// </summary>
    public bool soundMuteSwitch;

    /// <summary>
    /// サウンドミュート切換
    /// </summary>
    /// <param name="flg"></param>
    public void OnToggleChange_SoundMute(bool flg)
    {
        // Called from scene start to show a stored state; the switch is set first so the mirrored
        // toggles below reflect it. Note the inversion: mute false turns the ON toggle on, since
        // ON here means sound enabled.
        soundMuteSwitch = flg;

        if (soundMuteSwitch == false)
        {
            // Both toggles of a pair are always set together so exactly one shows as selected;
            // setting them may fire their click handlers.
            soundToggleON.isOn = true;
            soundToggleOFF.isOn = false;
        }
        else
        {
            soundToggleOFF.isOn = true;
            soundToggleON.isOn = false;
        }
    }


    /// <summary>
    /// サウンドミュート
    /// </summary>
    /// <param name="isOn"></param>
    public void OnToggleClick_Sound(bool isOn)
    {
        // isOn is the sound ON toggle, so true means unmuted; soundMuteSwitch is kept as its
        // inverse.
        if (isOn)
        {
            soundMuteSwitch = false;

			if ( IResSceneManager.m_soundManager != null ) {
				// Sliders hold 0–100 while the sound manager takes 0–1, so 50 becomes 0.5. The new
				// volumes take effect at once, before any save.
				IResSceneManager.m_soundManager.BgmVolume = bgmValue / 100;
				IResSceneManager.m_soundManager.SeVolume = seValue / 100;
				IResSceneManager.m_soundManager.VoiceVolume = voiceValue / 100;
			}
        }
        else
        {
            soundMuteSwitch = true;

			// Muting writes zero to the manager but keeps bgmValue and the others, so unmuting
			// restores the previous levels.
			if ( IResSceneManager.m_soundManager != null ) {
				IResSceneManager.m_soundManager.BgmVolume = 0;
				IResSceneManager.m_soundManager.SeVolume = 0;
				IResSceneManager.m_soundManager.VoiceVolume = 0;
			}
        }


        // Mask panels cover the sliders while muted and the selection animations show only while
        // sound is on.
        OnSoundCheck_BGM(isOn);
        OnSoundCheck_SE(isOn);
        OnSoundCheck_VOICE(isOn);
    }
    

    /// <summary>
    /// BGM変更 スライダー変化時イベントのメソッド登録
    /// </summary>
    /// <param name="value"></param>
    public void OnValueChange_BGM(float value)
    {
        // Used when loading saved values; it pushes the value into the slider and refreshes the
        // child "Value" label, shown truncated (e.g. 49.7 shows as 49).
        bgmValue = value;
        bgmSlider.value = bgmValue;
        bgmSlider.transform.FindChild("Value").GetComponent<Text>().text = ((int)bgmSlider.value).ToString();
    }

    /// <summary>
    /// BGM変更 スライダー で直接値を変えてもＯＫなメソッド　登録のみで
    /// </summary>
    public void OnValueChange_BGM()
    {
        // For slider events: reads the slider rather than taking a parameter, so it cannot drift
        // from what the slider shows.
        bgmValue = bgmSlider.value;
        bgmSlider.transform.FindChild("Value").GetComponent<Text>().text = ((int)bgmSlider.value).ToString();
    }

    /// <summary>
    /// BGM有効チェック
    /// </summary>
    /// <param name="soundFlg"></param>
    void OnSoundCheck_BGM(bool soundFlg)
    {
        // Mask shows exactly when sound is off; the animation is its opposite.
        bgmMaskPanel.SetActive(!soundFlg);
        bgmAnimation.SetActive(soundFlg);
    }

    /// <summary>
    /// SE変更 スライダー変化時イベントのメソッド登録
    /// </summary>
    /// <param name="value"></param>
    public void OnValueChange_SE(float value)
    {
        seValue = value;
        seSlider.value = seValue;
        seSlider.transform.FindChild("Value").GetComponent<Text>().text = ((int)seSlider.value).ToString();
    }

    /// <summary>
    /// SE変更 スライダー で直接値を変えてもＯＫなメソッド　登録のみで
    /// </summary>
    public void OnValueChange_SE()
    {
        seValue = seSlider.value;
        seSlider.transform.FindChild("Value").GetComponent<Text>().text = ((int)seSlider.value).ToString();
    }

    /// <summary>
    /// SE有効チェック
    /// </summary>
    /// <param name="soundFlg"></param>
    void OnSoundCheck_SE(bool soundFlg)
    {
        // Same mask/animation rule as BGM.
        seMaskPanel.SetActive(!soundFlg);
        seAnimation.SetActive(soundFlg);
    }

    /// <summary>
    /// VOICE変更スライダー変化時イベントのメソッド登録
    /// </summary>
    /// <param name="value"></param>
    public void OnValueChange_VOICE(float value)
    {
        voiceValue = value;
        voiceSlider.value = voiceValue;
        voiceSlider.transform.FindChild("Value").GetComponent<Text>().text = ((int)voiceSlider.value).ToString();
    }

    /// <summary>
    /// VOICE変更 スライダー で直接値を変えてもＯＫなメソッド　登録のみで
    /// </summary>
    public void OnValueChange_VOICE()
    {
        voiceValue = voiceSlider.value;
        voiceSlider.transform.FindChild("Value").GetComponent<Text>().text = ((int)voiceSlider.value).ToString();
    }

    /// <summary>
    /// VOICE有効チェック
    /// </summary>
    /// <param name="soundFlg"></param>
    void OnSoundCheck_VOICE(bool soundFlg)
    {
        // Same mask/animation rule as BGM.
        voiceMaskPanel.SetActive(!soundFlg);
        voiceAnimation.SetActive(soundFlg);
    }

    /// <summary>
    /// イベントスキップ切換
    /// </summary>
    /// <param name="flg"></param>
    public void OnToggleChange_EventSkip(bool flg)
    {
        // Unlike sound mute, ON here means the switch is true (no inversion).
        eventSkipSwitch = flg;

        if (eventSkipSwitch == true)
        {
            eventSkipToggleON.isOn = true;
            eventSkipToggleOFF.isOn = false;
        }
        else
        {
            eventSkipToggleOFF.isOn = true;
            eventSkipToggleON.isOn = false;
        }
    }

    /// <summary>
    /// イベント スキップ
    /// </summary>
    /// <param name="isOn"></param>
    public void OnToggleClick_EventSkip(bool isOn)
    {
        // Only records the flag; nothing is saved until the submit button.
        if (isOn)
        {
			eventSkipSwitch = true;
        }
        else
        {
            eventSkipSwitch = false;
        }
    }

    /// <summary>
    /// バトルメニュー切り替え
    /// </summary>
    /// <param name="flg"></param>
    public void OnToggleChange_BattleMenu(bool flg)
    {
        // ON toggle maps directly to battleMenuSwitch true.
        battleMenuSwitch = flg;

        if (battleMenuSwitch == true)
        {
            eventBattleMenuON.isOn = true;
            eventBattleMenuOFF.isOn = false;
        }
        else
        {
            eventBattleMenuOFF.isOn = true;
            eventBattleMenuON.isOn = false;
        }
    }

    /// <summary>
    /// バトルメニュー
    /// </summary>
    /// <param name="isOn"></param>
    public void OnToggleClick_BattleMenu(bool isOn)
    {
        if (isOn)
        {
            battleMenuSwitch = true;
        }
        else
        {
            battleMenuSwitch = false;
        }
    }

    /// <summary>
    /// 公式情報切換
    /// </summary>
    /// <param name="flg"></param>
    public void OnToggleChange_Notice(bool flg)
    {
        // ON toggle maps directly to noticeSwitch true.
        noticeSwitch = flg;

        if (noticeSwitch == true)
        {
            noticeToggleON.isOn = true;
            noticeToggleOFF.isOn = false;
        }
        else
        {
            noticeToggleOFF.isOn = true;
            noticeToggleON.isOn = false;
        }
    }

    /// <summary>
    /// 公式情報
    /// </summary>
    /// <param name="isOn"></param>
    public void OnToggleClick_Notice(bool isOn)
    {
        if (isOn)
        {
            noticeSwitch = true;
        }
        else
        {
            noticeSwitch = false;
        }
    }

    /// <summary>
    /// ハロセール切換
    /// </summary>
    /// <param name="flg"></param>
    public void OnToggleChange_HaroSale(bool flg)
    {
        // ON toggle maps directly to haroSaleSwitch true.
        haroSaleSwitch = flg;

        if (haroSaleSwitch == true)
        {
            haroSaleToggleON.isOn = true;
            haroSaleToggleOFF.isOn = false;
        }
        else
        {
            haroSaleToggleOFF.isOn = true;
            haroSaleToggleON.isOn = false;
        }
    }

    /// <summary>
    /// ハロセール
    /// </summary>
    /// <param name="isOn"></param>
    public void OnToggleClick_HaroSale(bool isOn)
    {
        if (isOn)
        {
            haroSaleSwitch = true;
        }
        else
        {
            haroSaleSwitch = false;
        }
    }

    /// <summary>
    /// SRセール切換
    /// </summary>
    /// <param name="flg"></param>
    public void OnToggleChange_SRSale(bool flg)
    {
        // ON toggle maps directly to srSaleSwitch true.
        srSaleSwitch = flg;

        if (srSaleSwitch == true)
        {
            srSaleToggleON.isOn = true;
            srSaleToggleOFF.isOn = false;
        }
        else
        {
            srSaleToggleOFF.isOn = true;
            srSaleToggleON.isOn = false;
        }
    }

    /// <summary>
    /// SRセール
    /// </summary>
    /// <param name="isOn"></param>
    public void OnToggleClick_SRSale(bool isOn)
    {
        if (isOn)
        {
            srSaleSwitch = true;
        }
        else
        {
            srSaleSwitch = false;
        }
    }

	/// <summary>
	/// URセール切換
	/// </summary>
	/// <param name="flg"></param>
	public void OnToggleChange_URSale(bool flg)
	{
		// ON toggle maps directly to urSaleSwitch true.
		urSaleSwitch = flg;
		
		if (urSaleSwitch == true)
		{
			urSaleToggleON.isOn = true;
			urSaleToggleOFF.isOn = false;
		}
		else
		{
			urSaleToggleOFF.isOn = true;
			urSaleToggleON.isOn = false;
		}
	}
	
	/// <summary>
	/// URセール
	/// </summary>
	/// <param name="isOn"></param>
	public void OnToggleClick_URSale(bool isOn)
	{
		if (isOn)
		{
			urSaleSwitch = true;
		}
		else
		{
			urSaleSwitch = false;
		}
	}
	
	/// <summary>
	/// LBセール切換
	/// </summary>
	/// <param name="flg"></param>
	public void OnToggleChange_LBSale(bool flg)
	{
		// ON toggle maps directly to lbSaleSwitch true.
		lbSaleSwitch = flg;
		
		if (lbSaleSwitch == true)
		{
			lbSaleToggleON.isOn = true;
			lbSaleToggleOFF.isOn = false;
		}
		else
		{
			lbSaleToggleOFF.isOn = true;
			lbSaleToggleON.isOn = false;
		}
	}
	
	/// <summary>
	/// LBセール
	/// </summary>
	/// <param name="isOn"></param>
	public void OnToggleClick_LBSale(bool isOn)
	{
		if (isOn)
		{
			lbSaleSwitch = true;
		}
		else
		{
			lbSaleSwitch = false;
		}
	}
}
