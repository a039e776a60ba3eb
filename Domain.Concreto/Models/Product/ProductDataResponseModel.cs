/*
 * Groups a single product, a Sugeridos flag, a MisProductos product list and five
 * OptionItemResponseModel lists.
 */
using System.Collections.Generic;

namespace Domain.Concreto.Models.Product
{
    public class ProductDataResponseModel
    {
        public ProductResponseModel Producto { get; set; }

        public bool Sugeridos { get; set; }

        public List<ProductResponseModel> MisProductos { get; set; }

        /// <summary>
        /// The five lists are independent, and nothing here links an item in one list to items in
        /// another.
        /// </summary>
        public List<OptionItemResponseModel> TipoConcretoList { get; set; }
        public List<OptionItemResponseModel> ColorList { get; set; }
        public List<OptionItemResponseModel> ResistenciaList { get; set; }
        public List<OptionItemResponseModel> TmAgregadoList { get; set; }
        public List<OptionItemResponseModel> CaracteristicaList { get; set; }

    }
}
