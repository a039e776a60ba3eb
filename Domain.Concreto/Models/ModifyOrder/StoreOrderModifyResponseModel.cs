/*
 * Reply to storing a modification. It carries a token with its expiration time, customer, project,
 * product and plant codes, the project address, a maximum load size, slump, PO settings, and three
 * lists of OptionGroup choices.
 */
using Base.Infraestructure.DTO.StroreOrder;
using System.Collections.Generic;

namespace Domain.Concreto.Models.ModifyOrder
{
    public  class StoreOrderModifyResponseModel
    {
        /// <summary>
        /// IsSimpleModification and EnabledPo are ints rather than bools.
        /// </summary>
        public int IsSimpleModification { get; set; }

        public string Token { get; set; }

        public int CustomerCode { get; set; }

        public int ProjectCode { get; set; }

        public string ProductCode { get; set; }

        public string PlantCode { get; set; }

        public string ProjectAddress { get; set; }

        public int TokenExpirationTime { get; set; }

        public int MaxLoadSize { get; set; }

        public int EnabledPo { get; set; }

        public string Slump { get; set; }

        /// <summary>
        /// PoNumber is dynamic, so its member access is resolved only at run time, and a wrong
        /// member fails only then.
        /// </summary>
        public dynamic PoNumber { get; set; }

        public bool HaveYourOption { get; set; }

        public List<OptionGroup> OptionGroupOne { get; set;}

        public List<OptionGroup> OptionGroupTwo { get; set;}

        public List<OptionGroup> OptionGroupThree { get; set;}

        public string SelectedPourMethod { get; set; }
    }
}
