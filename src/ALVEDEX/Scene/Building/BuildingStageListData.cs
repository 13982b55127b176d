/*
 * Holds one stage's quest data, point-slayer list, open and clear flags, point values, stage
 * number and type. The constructor sets every value, and the private setters keep them unchanged
 * from outside. BuildingStageIcon reads the accumulated points, the border and IsNormalQuest to
 * pick its badge.
 */
using System.Collections.Generic;
using static PrilaLio.GameConnectProt;

namespace ALVEDEX.Scene.Building
{
	public class BuildingStageListData
	{
		/// <summary>
		/// Each argument is stored as given. The slayer list is the caller's own reference, so
		/// later changes to it show through here.
		/// </summary>
		public BuildingStageListData(	build_event_quest_data			_data,
										List<build_event_point_slayer_data>	_pointSlayers,
              							bool							_isOpen,
              							bool                          _isClear,
										long							_accumPoint,
              							long                          _maxPoint,
										long							_nextOpenBorderPoint,
										int								_stageNo,
            							byte                             _type,
              							long                          _missingPoint
            							)
		{
			data					= _data;
			pointSlayers			= _pointSlayers;
			isOpen					= _isOpen;
			isClear                 = _isClear;
			accumPoint				= _accumPoint;
			maxPoint                = _maxPoint;
			nextOpenBorderPoint		= _nextOpenBorderPoint;
			stageNo					= _stageNo;
			type                    = _type;
			missingPoint            = _missingPoint;
		}

        public build_event_quest_data data { get; private set; }

        public List<build_event_point_slayer_data> pointSlayers { get; private set; }

		public bool isOpen { get; private set; }
		public bool isClear { get; private set; }
		public byte type { get; private set; }

		public long accumPoint { get; private set; }
		public long maxPoint { get; private set; }
		/// <summary>
		/// BuildingStageIcon compares this with accumPoint: reaching or passing it shows the Clear
		/// badge.
		/// </summary>
		public long nextOpenBorderPoint { get; private set; }
		public int stageNo { get; private set; }
		public long missingPoint { get; private set; }

		/// <summary>
		/// Only type 1 counts as a normal quest; other type values cannot get a stage badge.
		/// </summary>
		public bool IsNormalQuest()
		{ return 1 == type; }
	}
}
