/*
 * One element of a characteristic list, told apart by its Type string.
 */
using System;

namespace Infraestructure.Concreto.DTO.Product
{
    public class ProductGenericElementResponseDTO
    {
        public string Type { get; set; }
        public string Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    }
}
