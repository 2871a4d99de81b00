/*
 * Video search criteria that can count their active conditions and compare by value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selrerix.ExternalTypeExtensions;
using Selrerix.Hunt.Domain.Videos;

namespace Selrerix.Hunt.Models
{
	public class VideoSearchFilter : IEquatable<VideoSearchFilter>
	{
		public static VideoSearchFilter Default
		{
			get => new VideoSearchFilter();
		}

		public IList<VideoType> Types { get; set; }

		public string Destination { get; set; }

		public string Species { get; set; }

		/// <summary>
		/// Counts set criteria, e.g. one type plus a species with an empty destination gives 2.
		/// </summary>
		public int ConditionsCount()
		{
			var count = 0;

			if (Types?.Any() is true) count++;
			if (!Destination.IsEmpty()) count++;
			if (!Species.IsEmpty()) count++;

			return count;
		}

		/// <summary>
		/// Types compare as sorted lists, so order is ignored and null equals empty, while a null
		/// and an empty Destination differ.
		/// </summary>
		public bool Equals(VideoSearchFilter other) =>
			other != null
			&& Destination == other.Destination
			&& Species == other.Species
			&& (Types?.OrderBy(x => x).ToList() ?? new List<VideoType>())
				.SequenceEqual((other.Types?.OrderBy(x => x).ToList() ?? new List<VideoType>()));
	}
}
