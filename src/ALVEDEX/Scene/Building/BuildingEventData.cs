/*
 * Keeps the event stage entries and point slayer entries in two lists that the constructor creates
 * empty. The setters are private, so callers add to these lists instead of replacing them.
 */
using System.Collections.Generic;

namespace ALVEDEX.Scene.Building
{
  public class BuildingEventData
  {
    public BuildingEventData()
    {
      this.eventStages = new List<PrilaLio.GameConnectProt.build_event_stage_data>();
      this.pointSlayers = new List<PrilaLio.GameConnectProt.build_event_point_slayer_data>();
    }

    public List<PrilaLio.GameConnectProt.build_event_stage_data> eventStages { get; private set; }

    public List<PrilaLio.GameConnectProt.build_event_point_slayer_data> pointSlayers { get; private set; }
  }
}
