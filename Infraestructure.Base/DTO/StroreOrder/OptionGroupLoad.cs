using System;

namespace Base.Infraestructure.DTO.StroreOrder
{
    /// <summary>
    /// Un viaje (mixer) de una opción de entrega.
    /// </summary>
    public class OptionGroupLoad
    {
        public DateTime UnloadTime { get; set; }

        public string LoadSize { get; set; }

        public string Intervals { get; set; }

        public int MixerCode { get; set; }
    }
}
