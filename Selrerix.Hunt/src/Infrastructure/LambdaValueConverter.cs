using System;
using System.Globalization;
using MvvmCross.Converters;

namespace Selrerix.Hunt.Infrastructure
{
	/// <summary>
	/// Wraps a simple lambda expression into a value converter.
	/// </summary>
	/// <typeparam name="TFrom">The type of the value to convert from.</typeparam>
	/// <typeparam name="TTo">The type of the value to convert to.</typeparam>
	public class LambdaValueConverter<TFrom, TTo> : MvxValueConverter<TFrom, TTo>
	{
		private readonly Func<TFrom, TTo> _converter;

		public LambdaValueConverter(Func<TFrom, TTo> converter)
		{
			_converter = converter;
		}

		protected override TTo Convert(TFrom value, Type targetType, object parameter, CultureInfo culture)
		{
			// The converter ignores the target type, parameter and culture.
			return _converter(value); 
		}
	}
}
