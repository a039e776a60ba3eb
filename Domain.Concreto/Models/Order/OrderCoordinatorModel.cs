/*
 * Accumulates an order as it is built: account, product, usage, date and quantity choices, the
 * chosen alternative and option, contact and purchase-order details, and the product and usage
 * lists offered. Most choices are nullable, so null marks a value that has not been chosen yet,
 * which is different from false or zero. Only Unload gets a starting value from the constructor,
 * and every other property starts at its default.
 */
using Common.Base.Enum.Order;
using Domain.Concreto.Models.Product;
using Domain.Concreto.Services.Order;
using System;
using System.Collections.Generic;

namespace Domain.Concreto.Models.Order
{
    public class OrderCoordinatorModel
    {
        #region Properties

        public OrderCoordinatorModel()
        {
            Unload = "Otro";
        }

        public string Address { get; set; }
        public DateTime CurrentDate { get; set; }
        public TypeProductSearchEnum? TypeProductSearch { get; set; }
        public AccountModel Account { get; set; }
        public ProductResponseModel Product { get; set; }
        public DateTime? OrderDate { get; set; }
        public bool? TimeSelected { get; set; }
        public TypeUseResponseModel TypeUse { get; set; }
        public decimal? Quantity { get; set; }
        public bool? OnlyOneLoad { get; set; }
        public string Unload { get; set; }
        public int? IntervalTime { get; set; }
        public bool? Bomb { get; set; }
        public bool? RequiredAdjust { get; set; }
        public int? AdjustQuantity { get; set; }
        public bool? StopDispatch { get; set; }
        /// <summary>
        /// Step is nullable, so a new instance has no step until one is assigned.
        /// </summary>
        public OrderStepEnum? Step { get; set; }
        /// <summary>
        /// The Show flags are separate from the values they name, and nothing here ties ShowUnload
        /// to Unload or ShowStopDispatch to StopDispatch.
        /// </summary>
        public bool? ShowUnload { get; set; }
        public bool? ShowOnlyOneLoad { get; set; }
        public bool? ShowRequiredAdjust { get; set; }
        public bool? ShowStopDispatch { get; set; }

        public int? OptionId { get; set; }
        public string OrderCode { get; set; }
        public AlternativeModel Alternative { get; set; }

        /// <summary>
        /// Correo electrónico
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// Notes
        /// </summary>
        public string Notes { get; set; }

        /// <summary>
        /// Orden de compra
        /// </summary>
        public string PONumber { get; set; }

        public bool? Confirmed { get; set; }

        public List<TypeUseResponseModel> ListTypeUsage { get; set; }
        public List<ProductResponseModel> Products { get; set; }

        public RangeDateModel RangeDate { get; set; }
        public bool? IsGuidedSearch { get; set; }

        public SegmentAndScheduleModel SegmentClient { get; set; }
        public List<ScheduleHourModel> SegmentHours { get; set; }
        public bool IsWaitingPlant { get; set; }
        public string ClientName { get; set; }
        public string Line { get; set; }
        /// <summary>
        /// TruckSpacingsMins and SimpleModify are plain ints that default to 0, unlike the nullable
        /// IntervalTime.
        /// </summary>
        public int TruckSpacingsMins { get; set; }
        public string TokenModify { get;set; }
        public int SimpleModify { get; set; }
        public string Comments { get; set; }
        public bool IsMultiLine { get; set; }
        #endregion

    }
}
