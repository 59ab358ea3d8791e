/*
 * Slider image with an order and a DtBegin to DtEnd window.
 */
using System;

namespace PriraTia.LorriNix.Transfer
{
    public class Slider : BaseEntity
    {
        public string PhotoPath { get; set; }

        public DateTime DtBegin { get; set; }

        public DateTime DtEnd { get; set; }

        public int Order { get; set; }
    }
}
