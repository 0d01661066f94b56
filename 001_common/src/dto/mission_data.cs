using System;
using System.Collections.Generic;

namespace common.dto.mission
{
    /// <summary>
    /// One mission's state for the player: completed once its stat reached the count, rewarded
    /// once the reward was taken.
    /// </summary>
    public class item
    {
        public int mission_id { get; set; }
        public bool completed { get; set; }
        public bool rewarded { get; set; }
    }

    /// <summary>
    /// A counter the missions are measured by.
    /// </summary>
    public class stat
    {
        public GDE_Mission_Stat stat_enum { get; set; }
        public long stat_value { get; set; }
    }

    public class data
    {
        public List<item> items { get; set; } = new List<item>();
        public List<stat> stats { get; set; } = new List<stat>();
    }
}
