/*
 * Common fields of stored entities. An Id of 0 tells BOManager.SaveOrUpdate to insert.
 */
using System;

namespace PriraTia.LorriNix.Transfer
{
    public class BaseEntity
    {
        public int Id { get; set; }

        public bool IsActive { get; set; }

        public DateTime DtInsert { get; set; }

        public DateTime DtUpdate { get; set; }
    }
}
