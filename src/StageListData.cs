/*
 * Holds one stage row's state, handed as the object param to StageListObject.Setup: the server
 * event data, the open, clear, previous-clear and final-stage flags, the border count and a player
 * number.
 */
using PrilaLio;

public class StageListData
{
    public GameConnectProt.progressive_event_data data;
    public bool isOpen;
    public bool isClear;
    public int borderCount;
    public bool isPrevClear;
    public int playerNum;
    public bool isFinalStage;

    public StageListData(GameConnectProt.progressive_event_data _data,
        bool _isOpen,
        bool _isClear,
        int _borderCount,
        bool _isPrevClear,
        int _playerNum,
        bool _isFinalStage
    )
    {
        data = _data;
        isOpen = _isOpen;
        isClear = _isClear;
        borderCount = _borderCount;
        isPrevClear = _isPrevClear;
        playerNum = _playerNum;
        isFinalStage = _isFinalStage;
    }
}
