/*
 * Defines ranking data shapes: a ranked user entry and a dated snapshot that holds a list of them.
 * An empty marker attribute is placed on the account UID and on the snapshot date.
 */
using System;
using System.Collections.Generic;

namespace common.dto
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Method)]
    public class redis_hash_field_keyAttribute : System.Attribute
    {

    }

    public class ranking_user
    {
        [redis_hash_field_keyAttribute]
        public long account_uid { get; set; }         // 계정 UID

        public long score { get; set; }
    
        public int rank { get; set; }

        public int pre_rank { get; set; }

        public string nickname { get; set; }

        public Int16 mcc { get; set; }
        
        public int fluctuation { get; set; }                    // pre_rank - rank

        public long poly { get; set; }
    }

    public class ranking_snapshot
    {
        [redis_hash_field_keyAttribute]
        public DateTime snapshot_date { get; set; }

        public DateTime end_time { get; set; }

        /// <summary>
        /// Starts as an empty list, so entries can be appended to a new snapshot without a null
        /// check. Unlike the other members, it is a public field, not a property.
        /// </summary>
        public List<ranking_user> ranking = new List<ranking_user>();
    }
}
