/*
 * Combines a client segment with a schedule, a dictionary whose string keys each hold a list of
 * strings. SegmentClientDTO carries a segment code, a city and a date, four start and end TimeSpan
 * pairs, and a percentage kept as a string.
 */
using System;
using System.Collections.Generic;

namespace Infraestructure.Concreto.DTO.Order
{
    public class SegmentAndScheduleDTO
    {
        public SegmentClientDTO Segmento { get; set; }
        public Dictionary<string, List<string>> Horario { get; set; }
    }

    public class SegmentClientDTO
    {
        public string CodigoSegmento { get; set; }
        public string Ciudad { get; set; }
        public DateTime Fecha { get; set; }
        public TimeSpan SegmentoUnoInicio { get; set; }
        public TimeSpan SegmentoUnoFinal { get; set; }
        public TimeSpan SegmentoDosInicio { get; set; }
        public TimeSpan SegmentoDosFinal { get; set; }
        public TimeSpan SegmentoTresInicio { get; set; }
        public TimeSpan SegmentoTresFinal { get; set; }
        public TimeSpan SegmentoCuartoInicio { get; set; }
        public TimeSpan SegmentoCuartoFin { get; set; }
        public string Porcentaje { get; set; }
    }
}
