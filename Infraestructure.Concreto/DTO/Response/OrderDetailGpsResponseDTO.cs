/*
 * GPS positions for an order: the job site, the plant and a list of mixer points, each described
 * by a nested type. The constructors pre-create the lists. When a key is missing Newtonsoft leaves
 * the list empty, when the key is present it adds the incoming items to it, and an explicit null
 * replaces it with null.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Infraestructure.Concreto.DTO.Response
{
    public class OrderDetailGpsResponseDTO
    {
        [JsonProperty("gpsJob")]
        public UbicacionItem GPSObra { get; set; }
        [JsonProperty("gpsPlant")]
        public UbicacionItem GPSPlanta { get; set; }
        [JsonProperty("gpsMixer")]
        public List<UbicacionMixer> GPSMixer { get; set; }

        public OrderDetailGpsResponseDTO()
        {
            this.GPSMixer = new List<UbicacionMixer>();
        }

        public class UbicacionItem
        {
            [JsonProperty("code")]
            public string Code { get; set; }
            [JsonProperty("name")]
            public string Nombre { get; set; }
            [JsonProperty("pageMap")]
            public string PageMap { get; set; }
            [JsonProperty("zone")]
            public string Zone { get; set; }
            [JsonProperty("location")]
            public List<UbicacionContract> Location { get; set; }

            public UbicacionItem()
            {
                this.Location = new List<UbicacionContract>();
            }
        }

        /// <summary>
        /// UbicacionContract has no JsonProperty attributes, so its keys are Latitud and Longitud
        /// as written.
        /// </summary>
        public class UbicacionContract
        {
            public float Latitud { get; set; }
            public float Longitud { get; set; }
        }

        public class UbicacionMixer
        {
            [JsonProperty("latitude")]
            public float Latitud { get; set; }
            /// <summary>
            /// Longitud is read from the key length, not longitude.
            /// </summary>
            [JsonProperty("length")]
            public float Longitud { get; set; }
            [JsonProperty("date")]
            public DateTime Fecha { get; set; }
            [JsonProperty("licensePlate")]
            public string Placa { get; set; }
        }
    }
}
