using System;
using System.Collections.Generic;
using System.Linq;

namespace Domain.Base.Core.Primitives
{
    /// <summary>
    /// Outcome of an operation: success, or failure with the errors that caused it.
    /// </summary>
    public class Result
    {
        protected Result(bool isSuccess, IEnumerable<Error> errors)
        {
            IsSuccess = isSuccess;
            Errors = (errors ?? Enumerable.Empty<Error>()).ToList();
        }

        public bool IsSuccess { get; }

        public bool IsFailure => !IsSuccess;

        public IReadOnlyList<Error> Errors { get; }

        public Error Error => Errors.FirstOrDefault();

        public static Result Success() => new Result(true, null);

        public static Result Failure(params Error[] errors) => new Result(false, errors);

        public static Result<T> Success<T>(T value) => Result<T>.Success(value);

        public static Result<T> Failure<T>(params Error[] errors) => Result<T>.Failure(errors);

        /// <summary>
        /// Starts a chain with a text value: a null, empty or blank value fails with the given error.
        /// </summary>
        public static Result<string> Create(string value, Error error)
        {
            return string.IsNullOrWhiteSpace(value)
                ? Result<string>.Failure(error)
                : Result<string>.Success(value);
        }
    }

    /// <summary>
    /// Outcome of an operation that produces a value when it succeeds.
    /// </summary>
    public class Result<T> : Result
    {
        private readonly T _value;

        private Result(bool isSuccess, T value, IEnumerable<Error> errors) : base(isSuccess, errors)
        {
            _value = value;
        }

        /// <summary>
        /// The value of a successful result; reading it from a failure throws.
        /// </summary>
        public T Value => IsSuccess
            ? _value
            : throw new InvalidOperationException("The value of a failed result cannot be accessed.");

        public static Result<T> Success(T value) => new Result<T>(true, value, null);

        public static Result<T> Failure(IEnumerable<Error> errors) => new Result<T>(false, default, errors);

        public static new Result<T> Failure(params Error[] errors) => new Result<T>(false, default, errors);

        /// <summary>
        /// Checks every (predicate, error) pair against the value of a successful result; the
        /// errors of the predicates that fail are collected. A failed result is returned unchanged
        /// and its predicates are not run.
        /// </summary>
        public Result<T> Ensure(params (Func<T, bool> predicate, Error error)[] functions)
        {
            if (IsFailure)
            {
                return this;
            }

            var errors = new List<Error>();
            foreach (var (predicate, error) in functions)
            {
                if (!predicate(_value))
                {
                    errors.Add(error);
                }
            }

            return errors.Count == 0 ? this : Failure(errors);
        }

        /// <summary>
        /// Converts the value of a successful result; a failure keeps its errors.
        /// </summary>
        public Result<TOut> Map<TOut>(Func<T, TOut> func)
        {
            return IsSuccess
                ? Result<TOut>.Success(func(_value))
                : Result<TOut>.Failure(Errors);
        }
    }
}
