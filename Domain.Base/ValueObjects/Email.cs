/*
 * Wraps an email string as a value object that can be checked in two ways. Create runs the input
 * through a Result pipeline and yields an Email only when the regex matches. Validate re-checks
 * the current Value in place and fills IsValid and ErrorCollection. GetValue then returns Value or
 * throws the exception of the first recorded error.
 */
using Domain.Base.Core.Primitives;
using Domain.Base.Core.Primitives.Objects;
using Common.Base.Exceptions;
using Domain.Base.ValueObjects.Errors;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Domain.Base.ValueObjects
{
    public sealed class Email : ValueObject
    {
        #region Constants

        private const string EmailRegexPattern = @"^(?!\.)(""([^""\r\\]|\\[""\r\\])*""|"
            + @"([-a-z0-9!#$%&'*+/=?^_`{|}~]|(?<!\.)\.)*)(?<!\.)"
            + @"@[a-z0-9][\w\.-]*[a-z0-9]\.[a-z][a-z\.]*[a-z]$";

        #endregion
        #region Fields

        /// <summary>
        /// Built lazily once and shared by all instances; matching ignores case.
        /// </summary>
        private static readonly Lazy<Regex> EmailFormatRegex = new
            (() =>
                    new Regex
                    (
                        EmailRegexPattern,
                        RegexOptions.Compiled |
                        RegexOptions.IgnoreCase
                    )
            );

        #endregion
        #region Properties

        private string _value = "";
        public bool IsValid
        {
            get => _isValid;
            set => SetProperty(ref _isValid, value);
        }
        private bool _isValid;
        public string Value
        {
            get => _value;
            set => SetProperty(ref _value, value);
        }
        private List<Error> _errorCollection = new();
        public List<Error> ErrorCollection
        {
            get => _errorCollection;
            set => SetProperty(ref _errorCollection, value);
        }

        #endregion
        #region Methods

        private Email(string value)
        {
            Value = value;
            IsValid = true;
        }

        public Email()
        {
            IsValid = true;
        }

        public static implicit operator string(Email email)
            => email.Value;

        /// <summary>
        /// InvalidEmail is the error given both to Result.Create and to the format check; Map
        /// builds an Email through the private constructor from the accepted string.
        /// </summary>
        public static Result<Email> Create(string email)
            => Result
            .Create(email, Errors.Email.InvalidEmail)
            .Ensure
            (
                (
                    (e) => EmailFormatRegex.Value.IsMatch(e),
                    Errors.Email.InvalidEmail
                )
            )
            .Map((e) => new Email(e));

        public void Validate()
        {
            var res = Create(this.Value);

            ErrorCollection.Clear();

            // A blank value is not marked invalid but records EmptyEmail; GetValue then throws
            // that error's exception through its own blank check.
            if (string.IsNullOrEmpty(Value?.Trim()))
            {
                this.IsValid = true;
                ErrorCollection.Add(Errors.Email.EmptyEmail);
                return;
            }

            if (res.IsFailure)
            {
                this.IsValid = false;
                foreach(var e in res.Errors)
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
                throw this.ErrorCollection
                    .FirstOrDefault()?.Exception 
                    ?? new WsControlledErrorException("Debe ingresar un email válido");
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
