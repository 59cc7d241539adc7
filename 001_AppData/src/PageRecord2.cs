/*
 * Reads every row of the MusicTrack table into PageRecord2 objects keyed by track_key, giving
 * callers an in-memory, read-only snapshot of the track rows. LoadAll issues one SELECT through
 * database.CreateCommand, passing the optional transaction along. It looks up all fourteen column
 * ordinals once, then fills each record's private fields row by row. Several properties use names
 * that differ from their columns: ParentId comes from album_key, Title from name and SortOrder
 * from album_track_number. Every field except the key maps database NULL to null.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
namespace App.Data
{
	internal class PageRecord2
	{
		private long id;
		/// <summary>
		/// Holds album_key; null when the row has no album value or the value is not a boxed long.
		/// </summary>
		private long? parentId;
		private string title;
		/// <summary>
		/// Like the other double? fields except playbackGain, this is set through an as double?
		/// cast, so a value the provider returns as a boxed long becomes null rather than being
		/// converted.
		/// </summary>
		private double? duration;
		private long? mediaType;
		private long? externFormat;
		/// <summary>
		/// Filled from album_track_number, not from a column named for sort order.
		/// </summary>
		private long? sortOrder;
		private long? totalAlbumTracks;
		private long? diskNumber;
		private long? totalAlbumDiscs;
		private string genre;
		private string externSyncId;
		private double? volumeAdjustment;
		/// <summary>
		/// Read with GetDouble instead of an as cast, so a non-double value is left to the reader's
		/// own conversion or exception rather than silently becoming null.
		/// </summary>
		private double? playbackGain;
		
		internal long Id
		{
			get { return id; }
		}

		internal long? ParentId
		{
			get { return parentId; }
		}

		internal string Title
		{
			get { return title; }
		}

		internal double? Duration
		{
			get { return duration; }
		}

		internal long? MediaType
		{
			get { return mediaType; }
		}

		internal long? ExternFormat
		{
			get { return externFormat; }
		}

		internal long? SortOrder
		{
			get { return sortOrder; }
		}

		internal long? TotalAlbumTracks
		{
			get { return totalAlbumTracks; }
		}

		internal long? DiskNumber
		{
			get { return diskNumber; }
		}

		internal long? TotalAlbumDiscs
		{
			get { return totalAlbumDiscs; }
		}

		internal string Genre
		{
			get { return genre; }
		}

		internal string ExternSyncId
		{
			get { return externSyncId; }
		}

		internal double? VolumeAdjustment
		{
			get { return volumeAdjustment; }
		}

		internal double? PlaybackGain
		{
			get { return playbackGain; }
		}


		internal static Dictionary<long, PageRecord2> LoadAll(Database database, global::System.Data.Common.DbConnection connection, global::System.Data.Common.DbTransaction transaction = null)
		{
			Dictionary<long, PageRecord2> result = new Dictionary<long, PageRecord2>();
			using (global::System.Data.Common.DbCommand command = database.CreateCommand(@"SELECT `track_key`, `album_key`, `name`, `duration`, `media_type`, `extern_format`, `album_track_number`, `total_album_tracks`, `disk_number`, `total_album_discs`, `genre`, `extern_sync_id`, `volume_adjustment`, `playback_gain` FROM `MusicTrack`", connection, transaction))
			{
				using global::System.Data.Common.DbDataReader reader = command.ExecuteReader();
				// Ordinals are resolved once before the loop, so each row is read by column index
				// rather than by name lookup.
				int idOrdinal = reader.GetOrdinal("track_key");
				int parentIdOrdinal = reader.GetOrdinal("album_key");
				int titleOrdinal = reader.GetOrdinal("name");
				int durationOrdinal = reader.GetOrdinal("duration");
				int mediaTypeOrdinal = reader.GetOrdinal("media_type");
				int externFormatOrdinal = reader.GetOrdinal("extern_format");
				int sortOrderOrdinal = reader.GetOrdinal("album_track_number");
				int totalAlbumTracksOrdinal = reader.GetOrdinal("total_album_tracks");
				int diskNumberOrdinal = reader.GetOrdinal("disk_number");
				int totalAlbumDiscsOrdinal = reader.GetOrdinal("total_album_discs");
				int genreOrdinal = reader.GetOrdinal("genre");
				int externSyncIdOrdinal = reader.GetOrdinal("extern_sync_id");
				int volumeAdjustmentOrdinal = reader.GetOrdinal("volume_adjustment");
				int playbackGainOrdinal = reader.GetOrdinal("playback_gain");
				while(reader.Read())
				{
					PageRecord2 record = new PageRecord2();
					if (idOrdinal >= 0)
					{
						// The key is unboxed directly: a NULL or non-long track_key throws
						// InvalidCastException and aborts the whole load.
						record.id = (long)(reader.GetValue(idOrdinal));
					}
					if (parentIdOrdinal >= 0)
					{
						record.parentId = reader.IsDBNull(parentIdOrdinal) ? (long?) null : reader.GetValue(parentIdOrdinal) as long?;
					}
					if (titleOrdinal >= 0)
					{
						// Title comes from the name column; as string leaves null for NULL or any
						// non-string value.
						record.title = reader.IsDBNull(titleOrdinal) ? null : reader.GetValue(titleOrdinal) as string;
					}
					if (durationOrdinal >= 0)
					{
						record.duration = reader.IsDBNull(durationOrdinal) ? (double?) null : reader.GetValue(durationOrdinal) as double?;
					}
					if (mediaTypeOrdinal >= 0)
					{
						record.mediaType = reader.IsDBNull(mediaTypeOrdinal) ? (long?) null : reader.GetValue(mediaTypeOrdinal) as long?;
					}
					if (externFormatOrdinal >= 0)
					{
						record.externFormat = reader.IsDBNull(externFormatOrdinal) ? (long?) null : reader.GetValue(externFormatOrdinal) as long?;
					}
					if (sortOrderOrdinal >= 0)
					{
						record.sortOrder = reader.IsDBNull(sortOrderOrdinal) ? (long?) null : reader.GetValue(sortOrderOrdinal) as long?;
					}
					if (totalAlbumTracksOrdinal >= 0)
					{
						record.totalAlbumTracks = reader.IsDBNull(totalAlbumTracksOrdinal) ? (long?) null : reader.GetValue(totalAlbumTracksOrdinal) as long?;
					}
					if (diskNumberOrdinal >= 0)
					{
						record.diskNumber = reader.IsDBNull(diskNumberOrdinal) ? (long?) null : reader.GetValue(diskNumberOrdinal) as long?;
					}
					if (totalAlbumDiscsOrdinal >= 0)
					{
						record.totalAlbumDiscs = reader.IsDBNull(totalAlbumDiscsOrdinal) ? (long?) null : reader.GetValue(totalAlbumDiscsOrdinal) as long?;
					}
					if (genreOrdinal >= 0)
					{
						record.genre = reader.IsDBNull(genreOrdinal) ? null : reader.GetValue(genreOrdinal) as string;
					}
					if (externSyncIdOrdinal >= 0)
					{
						record.externSyncId = reader.IsDBNull(externSyncIdOrdinal) ? null : reader.GetValue(externSyncIdOrdinal) as string;
					}
					if (volumeAdjustmentOrdinal >= 0)
					{
						record.volumeAdjustment = reader.IsDBNull(volumeAdjustmentOrdinal) ? (double?) null : reader.GetValue(volumeAdjustmentOrdinal) as double?;
					}
					if (playbackGainOrdinal >= 0)
					{
						// GetDouble is called only after the IsDBNull check rules out NULL.
						record.playbackGain = reader.IsDBNull(playbackGainOrdinal) ? (double?) null : new global::System.Double?(reader.GetDouble(playbackGainOrdinal));
					}
					// The last row wins when two rows share a track_key, since the indexer
					// overwrites.
					result[record.id] = record;
				}
			}
			return result;
		}
	}
}
