/*
 * Wraps a phone string as a value object. Create accepts 7 or 10 characters with no letters.
 * Validate strips every character that is not a letter or digit, calls Create on the result, and
 * then sets IsValid and ErrorCollection. GetValue returns Value or throws the exception of the
 * first recorded error.
 */
using Domain.Base.Core.Primitives;
using Domain.Base.ValueObjects.Errors;
using Domain.Base.Core.Primitives.Objects;
using System.Collections.Generic;
using Common.Base.Exceptions;
using System.Linq;
using System.Text.RegularExpressions;
using System;

namespace Domain.Base.ValueObjects
{
    public class Phone : ValueObject
    {
        #region Constants

        private const string ClearLettersPattern = @"[a-zA-Z]";
        /// <summary>
        /// Matches runs of anything other than ASCII letters and digits; Validate removes them, so
        /// "(300) 123-4567" becomes "3001234567".
        /// </summary>
        private const string ReplaceSpecialCharsPattern = @"[^0-9a-zA-Z]+";

        #endregion
        #region Fields

        private static readonly Lazy<Regex> ClearLettersRegex = new
            (() => new Regex(
                        ClearLettersPattern,
                        RegexOptions.Compiled
                    )
            );

        #endregion
        #region Properties
        public bool IsValid
        {
            get => _isValid;
            set => SetProperty(ref _isValid, value);
        }
        private bool _isValid;
        public static implicit operator string(Phone phone)
            => phone.Value;
        public string Value { get; set; } = "";
        public List<Error> ErrorCollection { get; set; } = new List<Error>();

        #endregion
        #region Methods

        private Phone(string value)
        {
            Value = value;
            IsValid = true;
        }

        public Phone()
        {
            this.IsValid = true;
        }

        /// <summary>
        /// Length is counted in characters: "3001234567" (10) and "1234567" (7) pass, "12345"
        /// fails, and any letter fails whatever the length.
        /// </summary>
        public static Result<Phone> Create(string phone)
        {
            return Result
                .Create(phone, Errors.Phone.InvalidPhone)
                .Ensure
                (
                    (
                        e => (e.Count() == 10 || e.Count() == 7) && !ClearLettersRegex.Value.IsMatch(e),
                        Errors.Phone.InvalidPhone
                    )
                )
                .Map(e => new Phone(e));
        }

        public void Validate()
        {
            // Only the stripped copy is checked, so Value keeps its original formatting and
            // GetValue returns "(300) 123-4567" as entered. Regex.Replace throws
            // ArgumentNullException when Value is null.
            var newPhone = Regex.Replace(Value,
                ReplaceSpecialCharsPattern, "");
            var res = Create(newPhone);

            ErrorCollection.Clear();

            // Here IsValid stays true and EmptyPhone is recorded; GetValue checks Value itself,
            // not the stripped text.
            if (string.IsNullOrEmpty(newPhone?.Trim()))
            {
                this.IsValid = true;
                ErrorCollection.Add(Errors.Phone.EmptyPhone);
                return;
            }

            if (res.IsFailure)
            {
                this.IsValid = false;
                foreach (var e in res.Errors)
                {
                    ErrorCollection.Add(e);
                }
                return;
            }

            this.IsValid = true;
            ErrorCollection.Clear();
        }

        public string GetValue()
        {
            if (!IsValid || string.IsNullOrEmpty(Value?.Trim()))
            {
                throw this.ErrorCollection.FirstOrDefault()?.Exception
                    ?? new WsControlledErrorException("Debe ingresar un teléfono válido");
            }
            return Value;
        }

        #endregion
        #region Override methods

        protected override IEnumerable<object> GetAtomicValues()
        {
            yield return Value;
        }

        #endregion
    }
}
