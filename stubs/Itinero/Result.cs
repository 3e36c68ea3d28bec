// Replacement for the Itinero routing library (not served by any registry): a value or the reason there is none.
namespace Itinero
{
    public class Result<T>
    {
        private readonly T _value;

        public Result(T value)
        {
            _value = value;
        }

        public Result(string errorMessage)
        {
            IsError = true;
            ErrorMessage = errorMessage;
        }

        public bool IsError { get; }
        public string ErrorMessage { get; }

        public T Value
        {
            get
            {
                if (IsError) { throw new System.InvalidOperationException(ErrorMessage); }
                return _value;
            }
        }
    }
}
