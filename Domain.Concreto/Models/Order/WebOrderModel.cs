/*
 * Models an order reply with customer, plant, product and project codes, a token with its expiry
 * time, and three fixed option groups, one for each day slot. Each OptionGroupModel carries a
 * delivery date, a waiting-plant flag and message, and its OptionModel list, and each OptionModel
 * lists its LoadModel loads.
 */
using System;
using System.Collections.Generic;

namespace Domain.Concreto.Models.Order
{
    public class WebOrderModel
    {
        public string CreditStatus { get; set; }
        public string CustCode { get; set; }
        public int MaxLoadSize { get; set; }
        public string PlantCode { get; set; }
        public string ProdCode { get; set; }
        public string ProjAddr { get; set; }
        public string ProjCode { get; set; }
        public string Token { get; set; }
        public int TokenExprTime { get; set; }
        /// <summary>
        /// The three days are separate properties rather than a list, so code that reads them
        /// handles each slot by name, and any of them may be null.
        /// </summary>
        public OptionGroupModel OptionDayOne { get; set; }
        public OptionGroupModel OptionDayTwo { get; set; }
        public OptionGroupModel OptionDayThree { get; set; }
    }

    public class OptionGroupModel
    {
        public DateTime DeliverDate { get; set; }
        public bool WaitingPlant { get; set; }
        public string WaitingPlantMessage { get; set; }
        public List<OptionModel> OptionList { get; set; }
    }

    public class OptionModel
    {
        public string Date { get; set; }
        public DateTime DeliveryDate { get; set; }
        public string Duration { get; set; }
        public bool EnabledConfirm { get; set; }
        public bool EnabledPO { get; set; }
        public string EndTimeString { get; set; }
        public int OptionId { get; set; }
        public string Message { get; set; }
        /// <summary>
        /// OrderCode is an int here but a string in AlternativeOptionModel.
        /// </summary>
        public int OrderCode { get; set; }
        public decimal Price { get; set; }
        public double Quantity { get; set; }
        public string Spacing { get; set; }
        public string StartTimeString { get; set; }
        public int Type { get; set; }
        public string TypeName { get; set; }
        public List<LoadModel> LoadList { get; set; }
    }

    public class LoadModel
    {
        /// <summary>
        /// Every LoadModel field, times and sizes included, is a string.
        /// </summary>
        public string TimeAtJob { get; set; }
        public string Interval { get; set; }
        public string LoadSize { get; set; }
        public string MixerCode { get; set; }
    }
}
