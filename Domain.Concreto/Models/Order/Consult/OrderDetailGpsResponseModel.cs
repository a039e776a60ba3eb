/*
 * GPS positions for an order. GPSObra and GPSPlanta are each a Nombre plus a list of points, and
 * GPSMixer lists mixer points with Fecha and Placa. The constructors create empty lists, so items
 * can be added without null checks, but GPSObra and GPSPlanta themselves start null.
 */
using System;
using System.Collections.Generic;

namespace Domain.Concreto.Models.Order.Consult
{
    public class OrderDetailGpsResponseModel
    {
        public OrderDetailGpsResponseModel()
        {
           GPSMixer = new List<UbicacionMixerModel>();
        }

        public UbicacionItemModel GPSObra { get; set; }

        public UbicacionItemModel GPSPlanta { get; set; }

        public List<UbicacionMixerModel> GPSMixer { get; set; }

        public class UbicacionContractModel
        {
            /// <summary>
            /// Coordinates are float, which keeps about seven significant digits.
            /// </summary>
            public float Latitud { get; set; }

            public float Longitud { get; set; }
        }

        public class UbicacionItemModel
        {
            public UbicacionItemModel()
            {
                Location = new List<UbicacionContractModel>();
            }

            public string Nombre { get; set; }

            public List<UbicacionContractModel> Location { get; set; }
        }

        public class UbicacionMixerModel
        {
            public float Latitud { get; set; }

            public float Longitud { get; set; }

            public DateTime Fecha { get; set; }

            public string Placa { get; set; }
        }
    }
}
