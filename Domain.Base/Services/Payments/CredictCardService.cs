/*
 * Recognises Visa, Mastercard and American Express numbers by regular expression and checks
 * numbers and expiry strings. ValidateCardNumber relies on ValidateTypeCard, then compares the
 * length with the sum of that brand's Blocks. Numbers must be bare digits, since every anchored
 * pattern rejects spaces.
 */
using Domain.Base.Models.Payments;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Domain.Base.Services.Payments
{
    public class CredictCardService : ICredictCardService
    {
        /// <summary>
        /// Brands are tried in insertion order and the first match wins; leading digits 4, 51-55
        /// and 34/37 keep them apart.
        /// </summary>
        List<TypeCardModel> typeCards;
        public CredictCardService() 
        {
            typeCards = new List<TypeCardModel>();
            typeCards.Add(new TypeCardModel() { 
                Name = "Visa", 
                Code = "001", 
                Imag ="@drawable/visa", 
                Abre = "visa",
                Re="^4[0-9]{12}(?:[0-9]{3})?$",
                Blocks =new int[] { 4,4,4,4 },
                MaxLengthSecurityCode =3,
            });
            typeCards.Add(new TypeCardModel()
            {
                    Name = "Mastercard",
                    Code = "002",
                    Imag ="@drawable/mastercard",
                    Abre = "mastercard",
                    Re="^5[1-5][0-9]{14}$",
                    Blocks =new int[] { 4,4,4,4 },
                    MaxLengthSecurityCode =3,
            });
            // Amex blocks sum to 15, the other brands to 16; ValidateCardNumber checks length
            // against these sums.
            typeCards.Add(new TypeCardModel() 
            { 
                Name = "American Express", 
                Code = "003",
                Imag ="@drawable/amex",
                Abre = "amex",
                Re="^3[47][0-9]{13}$",
                Blocks =new int[] { 4,6,5 },
                MaxLengthSecurityCode =4,
            });
        }

        private TypeCardModel UnknownTypeCard() 
        {
            return new TypeCardModel() 
            { 
                Abre = "unknown",
                Name = "unknown",
                Imag = "@drawable/unknown",
                Code ="000",
                Blocks = new int[] { 4, 4, 4, 4 },
                MaxLengthSecurityCode = 3,
            };
        }

        /// <summary>
        /// Returns null when no pattern matches, including empty input.
        /// </summary>
        public TypeCardModel ValidateTypeCard(string numberCard) 
        {
            TypeCardModel r = null;
            foreach (var tc in typeCards) 
            {
                Regex rgx = new Regex(tc.Re);
                if (rgx.IsMatch(numberCard))
                {
                    r = tc;
                    break;
                }
            }
            return r;
        }

        /// <summary>
        /// Expects "MM-YY": "07-31" gives month 7 of 2031, valid through that month. Months 0 or
        /// above 12 fail; a missing '-' or non-numeric part throws.
        /// </summary>
        public bool ValidateExpiredDate(string dateExpired) 
        {
            bool r = true;
            int MM = int.Parse(dateExpired.Split('-')[0]);
            int YY = (int.Parse(dateExpired.Split('-')[1]) + 2000);
            if (YY < DateTime.Today.Year)
                r = false;
            if ((YY == DateTime.Today.Year && MM<DateTime.Today.Month ) || MM == 0 || MM >12)
                r = false;
            return r;
        }

        public bool ValidateCardNumber(string cardNumber) 
        {
            bool r = false;
            var tp = ValidateTypeCard(cardNumber);
            // A 13-digit Visa number matches its pattern but fails here, since Visa blocks sum to
            // 16.
            if (tp != null && cardNumber.Length == tp.Blocks.Sum())
                r = true;
            return r;
        }
    }
}
