/*
 * Attribute-free class whose members mirror the public state of a Task, including Result, Status,
 * the Is* flags and Exception, with Status and CreationOptions held as ints.
 */
using System;

namespace Infraestructure.Concreto.DTO.Response
{
    public class PollResponseDTO
    {
        public string Result { get; set; }
        public int Id { get; set; }
        public object AsyncState { get; set; }
        public int Status { get; set; }
        public bool IsCanceled { get; set; }
        public bool IsCompleted { get; set; }
        public int CreationOptions { get; set; }
        public object Exception { get; set; }
        public bool IsFaulted { get; set; }
    }
}
