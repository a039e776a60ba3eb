/*
 * Holds the state of an alternative selection: the alternatives and options shown, the ones
 * picked, and several position indexes.
 */
using System.Collections.Generic;

namespace Domain.Concreto.Models.Order.Program
{
    public class ModelProgramExtras
    {
        public bool IsWaiting { get; set; }
        /// <summary>
        /// The positions are plain ints that default to 0, and nothing here checks them against the
        /// lengths of the lists.
        /// </summary>
        public int PositionAlternative { get; set; }
        public int Position { get; set; }
        public bool IsModify { get; set; }
        public bool? Bomb { get; set; }
        public List<AlternativeModel> AlternativeModelList { get; set; }
        public List<AlternativeOptionModel> AlternativeOptionList { get; set; }
        public AlternativeOptionModel AlternativeOption { get; set; }
        public AlternativeModel AlternativeModel { get; set; }
        public int SelectedPosition { get; set; }
        public int SelectOptionPosition { get; set; }
        public AlternativeOptionModel AlternativeOptionSelected { get; set; }
    }
}
