using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;
using App.Data;
using Mono.Data.Sqlite;
using Xunit;

namespace AppData.Tests
{
    /// <summary>
    /// The loaders read an in-memory SQLite database made from data/tables.sql, one test per
    /// family of tables, then the rules they all rest on.
    /// </summary>
    public class LoaderTests : IDisposable
    {
        private static readonly byte[] Blob = { 1, 2, 3 };

        private static readonly Dictionary<string, Func<Database, DbConnection, ICollection>> Loaders = new Dictionary<string, Func<Database, DbConnection, ICollection>>
        {
            { "BlobRecord2", (d, c) => BlobRecord2.LoadAll(d, c) },
            { "DetailRecord2", (d, c) => DetailRecord2.LoadAll(d, c) },
            { "LinkRecord", (d, c) => LinkRecord.LoadAll(d, c) },
            { "PairRecord2", (d, c) => PairRecord2.LoadAll(d, c) },
            { "ItemRecord3", (d, c) => ItemRecord3.LoadAll(d, c) },
            { "NoteRecord", (d, c) => NoteRecord.LoadAll(d, c) },
            { "PageRecord2", (d, c) => PageRecord2.LoadAll(d, c) },
            { "TagRecord2", (d, c) => TagRecord2.LoadAll(d, c) },
            { "RecordBrief", (d, c) => RecordBrief.Load(d, c) },
            { "RecordDetail", (d, c) => RecordDetail.Load(d, c) },
            { "RecordSummary2", (d, c) => RecordSummary2.Load(d, c) },
            { "CompactRecord", (d, c) => CompactRecord.LoadAll(d, c) },
            { "ExtendedRecord", (d, c) => ExtendedRecord.LoadAll(d, c) },
            { "SummaryRecord4", (d, c) => SummaryRecord4.LoadAll(d, c) },
            { "DetailedItemRecord", (d, c) => DetailedItemRecord.ReadAll(d, c) },
            { "ItemRecord2", (d, c) => ItemRecord2.ReadAll(d, c) },
            { "RecordDetail2", (d, c) => RecordDetail2.Load(d, c) },
            { "RecordSummary", (d, c) => RecordSummary.Load(d, c) },
            { "Attachment", (d, c) => Attachment.Load(d, c) },
            { "RecordReference", (d, c) => RecordReference.Load(d, c) },
            { "AttachmentRecord", (d, c) => AttachmentRecord.LoadById(d, c) },
            { "TreeRecord", (d, c) => TreeRecord.LoadById(d, c) },
            { "DetailRecord", (d, c) => DetailRecord.LoadById(d, c) },
            { "SummaryRecord", (d, c) => SummaryRecord.LoadById(d, c) },
        };

        private readonly SqliteConnection connection;
        private readonly Database database = new Database();

        public LoaderTests()
        {
            connection = new SqliteConnection("Data Source=:memory:");
            connection.Open();

            using (var command = connection.CreateCommand())
            {
                command.CommandText = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "tables.sql"));
                command.ExecuteNonQuery();
            }
        }

        public void Dispose()
        {
            connection.Dispose();
        }

        /// <summary>
        /// Inserts the rows into the named columns; values go in as parameters, null as NULL.
        /// </summary>
        private void Rows(string table, string columns, params object[][] rows)
        {
            foreach (var row in rows)
            {
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = "INSERT INTO " + table + " (" + columns + ") VALUES ("
                        + string.Join(", ", row.Select((value, i) => "@p" + i)) + ")";
                    for (int i = 0; i < row.Length; i++)
                    {
                        command.Parameters.Add(new SqliteParameter("@p" + i, row[i] ?? DBNull.Value));
                    }
                    command.ExecuteNonQuery();
                }
            }
        }

        [Fact]
        public void ItemTablesLoadWithTheirGroupingJoin()
        {
            Rows("item", "pid, artist_pid, album_pid, genre_pid, album_artist_pid, radio_station_pid, offline_availability, rating, feat_artist_pid, composer_pid, video_show_pid, explicit_rating, art_available, art_cache_delta_id, category_type_pid, grouping_key_pid",
                new object[] { 1L, 10L, 20L, 30L, 40L, 50L, Blob, null, 60L, 70L, 80L, 1L, Blob, 90L, Blob, 100L },
                new object[] { 2L, 11L, null, null, null, null, null, Blob, null, null, null, null, null, null, null, 999L },
                new object[] { 1L, 12L, 21L, 30L, 40L, 50L, Blob, null, 61L, 70L, 80L, 1L, Blob, 90L, Blob, 100L });
            Rows("item_grouping", "grouping_key, pid", new object[] { "Rock", 100L });
            Rows("genius_info", "genius_kdid, genius_item_pid, genius_ref_item_pid",
                new object[] { 5L, 1L, 2L }, new object[] { 5L, 1L, null });
            Rows("container_item", "container_pid, item_pid, position",
                new object[] { 7L, 1L, 0L }, new object[] { 7L, 2L, null });

            var blobs = BlobRecord2.LoadAll(database, connection);
            Assert.Equal(new long[] { 1, 2 }, blobs.Keys.OrderBy(k => k));
            Assert.Equal(12L, blobs[1].ArtistId);
            Assert.Equal(21L, blobs[1].AlbumId);
            Assert.Equal(new long?[] { 30, 40, 50 }, new[] { blobs[1].GenreId, blobs[1].AlbumArtistId, blobs[1].RadioStationId });
            Assert.Equal(Blob, blobs[1].OfflineAvailability);
            Assert.Null(blobs[1].Rating);
            Assert.Null(blobs[2].AlbumId);
            Assert.Equal(Blob, blobs[2].Rating);

            var details = DetailRecord2.LoadAll(database, connection);
            Assert.Equal(2, details.Count);
            Assert.Equal("Rock", details[1].GroupingKey);
            Assert.Null(details[2].GroupingKey);
            Assert.Equal(61L, details[1].FeatArtistId);
            Assert.Equal(70L, details[1].ComposerId);
            Assert.Equal(80L, details[1].VideoShowId);
            Assert.Equal(1L, details[1].ExplicitRating);
            Assert.Equal(90L, details[1].ArtCacheDeltaId);
            Assert.Null(details[1].VideoTrackId);
            Assert.Equal(Blob, details[1].CategoryTypeId);
            Assert.Null(details[2].ArtAvailable);

            var links = LinkRecord.LoadAll(database, connection);
            Assert.Equal(2, links.Count);
            Assert.All(links, link => Assert.Equal(5L, link.Kdid));
            Assert.Contains(links, link => link.RefItemId == 2);
            Assert.Contains(links, link => link.RefItemId == null);

            var pairs = PairRecord2.LoadAll(database, connection).OrderBy(p => p.ItemId).ToList();
            Assert.Equal(new long[] { 1, 2 }, pairs.Select(p => p.ItemId));
            Assert.Equal(7L, pairs[1].ContainerId);
            Assert.Equal(0L, pairs[0].Position);
            Assert.Null(pairs[1].Position);
        }

        [Fact]
        public void MusicTablesLoadByTheirKeys()
        {
            Rows("TrackMediaFeatures", "track_key, is_music_show, is_video, is_audiobook, media_attributes",
                new object[] { 1L, 0L, 1L, null, "hd" }, new object[] { 2L, null, 0L, 1L, 5L });
            Rows("Genre", "ROWID, name, type", new object[] { 1L, "Pop", 3L }, new object[] { 2L, null, null });
            Rows("MusicTrack", "track_key, album_key, name, duration, media_type, extern_format, album_track_number, total_album_tracks, disk_number, total_album_discs, genre, extern_sync_id, volume_adjustment, playback_gain",
                new object[] { 1L, 10L, "Song", 180.5, 1L, 2L, 3L, 12L, 1L, 2L, "Pop", "sync", 0.5, -6.0 },
                new object[] { 2L, null, null, null, null, null, null, null, null, null, null, null, null, null });
            Rows("Artist", "ROWID, name", new object[] { 1L, "A" }, new object[] { 2L, "B" }, new object[] { 1L, "C" });

            var features = ItemRecord3.LoadAll(database, connection);
            Assert.Equal(0L, features[1].IsMusicShow);
            Assert.Equal(1L, features[1].IsVideo);
            Assert.Null(features[1].IsAudiobook);
            Assert.Equal("hd", features[1].MediaAttributes);
            Assert.Equal(5L, features[2].MediaAttributes);

            var genres = NoteRecord.LoadAll(database, connection);
            Assert.Equal("Pop", genres[1].Name);
            Assert.Equal(3L, genres[1].Type);
            Assert.Null(genres[2].Name);
            Assert.Null(genres[2].Type);

            var tracks = PageRecord2.LoadAll(database, connection);
            var track = tracks[1];
            Assert.Equal(new object[] { 10L, "Song", 180.5, 1L, 2L, 3L, 12L, 1L, 2L, "Pop", "sync", 0.5, -6.0 },
                new object[] { track.ParentId, track.Title, track.Duration, track.MediaType, track.ExternFormat, track.SortOrder, track.TotalAlbumTracks, track.DiskNumber, track.TotalAlbumDiscs, track.Genre, track.ExternSyncId, track.VolumeAdjustment, track.PlaybackGain });
            Assert.Null(tracks[2].ParentId);
            Assert.Null(tracks[2].Title);
            Assert.Null(tracks[2].PlaybackGain);

            var artists = TagRecord2.LoadAll(database, connection);
            Assert.Equal(2, artists.Count);
            Assert.Equal("C", artists[1].Name);
            Assert.Equal("B", artists[2].Name);
        }

        [Fact]
        public void ZTablesLoadWithSharedColumns()
        {
            Rows("Z_3GENERICALBUM", "ZGENERICALBUM, ZGENERICSORTARTIST, ZGENERICSORTALBUM, ZTITLEORDER, Z_3GENERICARTIST",
                new object[] { 1L, 4L, 3L, 1L, 2L }, new object[] { 2L, null, null, null, null });
            Rows("ZGENERICTRACK", "ZITEM, ZGENERICALBUMARTIST, ZGENERICALBUMVOLUME, ZGENERICAVERAGEAUDIOSAMPLERATE, ZGENERICCOMPOSER, ZGENERICGENRE, ZGENERICLOCALINFO, ZGENERICSORTALBUM, ZGENERICSORTALBUMARTIST, ZGENERICSORTARTIST, ZGENERICSORTCOMPOSER, ZGENERICSORTGENRE, ZATMOSMETADATA, ZPERSISTENTID, ZSTORETITLE, ZURL, ZZZTMPMEDIAKIND, Z_3GENERICALBUMARTIST, Z_3GENERICALBUM, Z_3GENERICGENRE",
                new object[] { 1L, 5L, 1L, 44100.0, 6L, 4L, 13L, 8L, 7L, 10L, 12L, 9L, Blob, new byte[] { 9 }, "Store", "file:///a.m4a", "song", 20L, 30L, 40L },
                new object[] { 2L, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null });

            var albums = RecordBrief.Load(database, connection);
            Assert.Equal(new long?[] { 1, 2, 3, 4 }, new[] { albums[1].Number1, albums[1].Number2, albums[1].Number3, albums[1].Number4 });
            Assert.Null(albums[2].Number4);

            var tracks = RecordDetail.Load(database, connection);
            var track = tracks[1];
            Assert.Equal(new long?[] { 1, 5, 5, 4, 5, 6, 7, 8, 9, 10, 9, 12, 13 },
                new[] { track.Number1, track.Number2, track.Number3, track.Number4, track.Number5, track.Number6, track.Number7, track.Number8, track.Number9, track.Number10, track.Number11, track.Number12, track.Number13 });
            Assert.Equal(44100.0, track.Measure);
            Assert.Equal(new[] { "file:///a.m4a", "Store", "song" }, new[] { track.Text1, track.Text2, track.Text3 });
            Assert.Equal(new byte[] { 9 }, track.Data1);
            Assert.Equal(Blob, track.Data2);
            Assert.Null(tracks[2].Measure);
            Assert.Null(tracks[2].Data2);

            var summaries = RecordSummary2.Load(database, connection);
            var summary = summaries[1];
            Assert.Equal(new long?[] { 1, 20, 30, 40, 4, 13 }, new[] { summary.Number1, summary.Number2, summary.Number3, summary.Number4, summary.Number5, summary.Number6 });
            Assert.Equal(Blob, summary.Data1);
            // ZPERSISTENTID holds a blob, which the "as string" read leaves null.
            Assert.Null(summary.Text1);
            Assert.Null(summaries[2].Number2);
        }

        [Fact]
        public void ModifiedTablesLoadById()
        {
            Rows("modified_item_info", "id, fk_db_item_modified_item_info_id, fk_db_item_modified_file_info_id, persistent_id, version",
                new object[] { 1L, 2L, 3L, 4L, 5L }, new object[] { 2L, null, null, null, null }, new object[] { 1L, 2L, 3L, 4L, 6L });
            Rows("modified_item_link", "id, fk_db_item_modified_item_info_id, fk_db_item_modified_file_info_id, fk_db_item_modified_dir_info_id, fk_db_item_modified_playlist_info_id, fk_db_item_modified_app_info_id, fk_db_item_modified_station_info_id, fk_db_item_modified_podcast_info_id, fk_db_item_modified_vod_info_id, fk_db_item_modified_tones_info_id, fk_db_item_modified_book_info_id, fk_db_item_modified_db_item_attributes_id, fk_db_item_modifyinfo_id, dd_operation, transfer_identifier, db_media_path, db_item_id, client_item_id, artwork_image, md5_sum",
                new object[] { 1L, 2L, 3L, 4L, 5L, 6L, 7L, 8L, 9L, 10L, 11L, 12L, 13L, 14L, 1.5, "/m/a.mp3", "item", "client", Blob, new byte[] { 7 } },
                new object[] { 2L, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null });
            Rows("modified_date_info", "id, fk_db_item_modified_item_info_id, fk_db_item_modified_file_info_id, persistent_id, fk_db_item_modifyinfo_id, dd_operation, fk_db_item_modified_dir_info_id, db_item_id, artwork_image",
                new object[] { 1L, 2L, 3L, 4L, 5L, 6L, 7L, "item", Blob }, new object[] { 2L, null, null, null, null, null, null, null, null });

            var infos = CompactRecord.LoadAll(database, connection);
            Assert.Equal(2, infos.Count);
            Assert.Equal(new long?[] { 2, 3, 4, 6 }, new[] { infos[1].ParentId, infos[1].OwnerId, infos[1].PersistentId, infos[1].Version });
            Assert.Null(infos[2].Version);

            var links = ExtendedRecord.LoadAll(database, connection);
            var link = links[1];
            Assert.Equal(new long?[] { 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14 },
                new[] { link.ParentId, link.OwnerId, link.ManagerId, link.GroupId, link.CategoryId, link.TypeId, link.StatusId, link.ClassId, link.RegionId, link.ZoneId, link.LevelId, link.RankId, link.ArchiveId });
            Assert.Equal(1.5, link.Score);
            Assert.Equal(new[] { "/m/a.mp3", "item", "client" }, new[] { link.Title, link.Description, link.Note });
            Assert.Equal(Blob, link.Thumbnail);
            Assert.Equal(new byte[] { 7 }, link.Attachment);
            Assert.Null(links[2].Score);
            Assert.Null(links[2].Title);
            Assert.Null(links[2].Attachment);

            var dates = SummaryRecord4.LoadAll(database, connection);
            var date = dates[1];
            Assert.Equal(new long?[] { 2, 3, 4, 5, 6, 7 }, new[] { date.ParentId, date.OwnerId, date.PersistentId, date.GroupId, date.CategoryId, date.TypeId });
            Assert.Equal("item", date.Title);
            Assert.Equal(Blob, date.Thumbnail);
            Assert.Null(dates[2].TypeId);
            Assert.Null(dates[2].Thumbnail);
        }

        [Fact]
        public void TTablesReadAllRows()
        {
            Rows("T_MachineControlVariable", "IDMachineControlVariable, IDCimVariableControl, IDMachineControlAction, IDDefControlMode, Persistent, PersistentDirty, NotVisible, IDDefRowAction, IDDefRowState, IDDefDataType, IDFavoriteRule, IDLinked, IDTicket, ExtID, RowTimestamp, RowDeleteTimestamp",
                new object[] { 1L, 2L, 3L, 4L, 5L, 6L, 7L, 8L, 9L, 10L, 11L, 12L, 13L, "ext", Blob, new byte[] { 8 } },
                new object[] { 2L, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null });
            Rows("T_EquipmentCategory", "IDEquipmentCategory, IDParent, IDCimMachineProcess, IDDefRowAction, IDDefRowState, IDFavoriteRule, RowTimestamp, RowDeleteTimestamp",
                new object[] { 1L, 2L, 3L, 4L, 5L, 6L, Blob, null }, new object[] { 1L, 7L, 3L, 4L, 5L, 6L, Blob, null }, new object[] { 2L, null, null, null, null, null, null, Blob });

            var variables = DetailedItemRecord.ReadAll(database, connection);
            var variable = variables[1];
            Assert.Equal(new long?[] { 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13 },
                new[] { variable.CimVariableControlId, variable.MachineControlActionId, variable.DefControlModeId, variable.Persistent, variable.PersistentDirty, variable.NotVisible, variable.DefRowActionId, variable.DefRowStateId, variable.DefDataTypeId, variable.FavoriteRuleId, variable.LinkedId, variable.TicketId });
            Assert.Equal("ext", variable.ExtId);
            Assert.Equal(Blob, variable.RowTimestamp);
            Assert.Equal(new byte[] { 8 }, variable.RowDeleteTimestamp);
            Assert.Null(variables[2].TicketId);
            Assert.Null(variables[2].ExtId);

            var categories = ItemRecord2.ReadAll(database, connection);
            Assert.Equal(2, categories.Count);
            Assert.Equal(new long?[] { 7, 3, 4, 5, 6 }, new[] { categories[1].ParentId, categories[1].CimMachineProcessId, categories[1].DefRowActionId, categories[1].DefRowStateId, categories[1].FavoriteRuleId });
            Assert.Equal(Blob, categories[1].RowTimestamp);
            Assert.Null(categories[1].RowDeleteTimestamp);
            Assert.Null(categories[2].ParentId);
            Assert.Equal(Blob, categories[2].RowDeleteTimestamp);
        }

        [Fact]
        public void CacheTablesJoinAndGroupByRelease()
        {
            Rows("cachetrack", "ReleaseId, TrackPosition, trackid, LabelId, ArtistId, DisplayArtist, Title, RemixerId, ConductorId, AlbumPrimaryArtLarge, AlbumSecondaryArtSmall, KnownLastDigit",
                new object[] { 100L, "1", 1L, 7L, 8L, "Band", "One", 9L, 10L, Blob, null, "4" },
                new object[] { 100L, "2", 2L, 7L, 8L, "Band", "Two", 9L, 10L, Blob, null, "4" },
                new object[] { 200L, "1", 3L, null, 8L, "Band", "Solo", null, null, null, Blob, null },
                new object[] { 300L, "9", 4L, 7L, null, null, "Alone", null, null, null, null, null });
            Rows("apitrack", "ReleaseId, TrackPosition, AlbumPosition, TrackCount, KnownLastDigit, EditorialReleaseDate, GlobalReleaseDate, Version",
                new object[] { 100L, "1", 1L, 2.0, 3.0, 2.5, "2001", "v1" },
                new object[] { 100L, "2", 1L, 2.0, 3.0, 2.5, "2001", "v2" },
                new object[] { 200L, "1", null, null, null, null, null, null });
            Rows("cacheartist", "ArtistId, DisplayArtist, PrimaryArtLarge", new object[] { 8L, "Band", Blob }, new object[] { 9L, null, null });

            // The inner join drops release 300; release 100 keeps one of its tracks, whole.
            var details = RecordDetail2.Load(database, connection);
            Assert.Equal(new long[] { 100, 200 }, details.Keys.OrderBy(k => k));
            var detail = details[100];
            Assert.Equal("v" + detail.Summary, detail.Author);
            Assert.Equal(new long?[] { 7, 8, 9, 10, 1 }, new[] { detail.ParentId, detail.OwnerId, detail.SourceId, detail.TargetId, detail.RevisionId });
            Assert.Equal(new double?[] { 2.0, 3.0, 2.5 }, new[] { detail.Score, detail.Weight, detail.Ratio });
            Assert.Equal("4", detail.Notes);
            Assert.Equal("2001", detail.Title);
            Assert.Equal(Blob, detail.Thumbnail);
            Assert.Null(detail.Preview);
            Assert.Null(details[200].Score);
            Assert.Null(details[200].ParentId);
            Assert.Equal(Blob, details[200].Preview);

            var summaries = RecordSummary.Load(database, connection);
            Assert.Equal(new long[] { 100, 200, 300 }, summaries.Keys.OrderBy(k => k));
            Assert.Equal("Band", summaries[100].Author);
            Assert.Equal(7L, summaries[100].ParentId);
            Assert.Null(summaries[300].OwnerId);
            Assert.Null(summaries[300].Author);

            var artists = Attachment.Load(database, connection);
            Assert.Equal("Band", artists[8].DisplayArtist);
            Assert.Equal(Blob, artists[8].PrimaryArtLarge);
            Assert.Null(artists[9].DisplayArtist);
            Assert.Null(artists[9].PrimaryArtLarge);

            var references = RecordReference.Load(database, connection);
            Assert.Equal(3, references.Count);
            Assert.Contains(references[100].Label, new[] { "One", "Two" });
            Assert.Equal("Solo", references[200].Label);
            Assert.Equal(8L, references[200].SourceId);
            Assert.Null(references[200].TargetId);
            Assert.Equal(9L, references[100].TargetId);
        }

        [Fact]
        public void PidsTablesLoadThroughTheirColumnNames()
        {
            Rows("attachment_record", "id, code, payload", new object[] { 1L, "a", Blob }, new object[] { 2L, null, null }, new object[] { 1L, "b", Blob });
            Rows("tree_record", "id, title, parent_id, owner_id", new object[] { 1L, "root", null, 5L }, new object[] { 2L, "leaf", 1L, null });
            Rows("Z_17SONGS", "id, parent_id, owner_id, group_id, type_id, status_id, kind_id, category_id, region_id, channel_id, level_id, rank_id, weight, score, ratio, title, label, code, note, payload, thumbnail, signature, checksum, attachment",
                new object[] { 1L, 2L, 3L, 4L, 5L, 6L, 7L, 8L, 9L, 10L, 11L, 12L, 0.25, 0.5, 0.75, "t", "l", "c", "n", Blob, new byte[] { 4 }, new byte[] { 5 }, new byte[] { 6 }, new byte[] { 7 } },
                new object[] { 2L, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null });
            Rows("Z_17STYLESONGDISCS", "id, parent_id, owner_id, label", new object[] { 1L, 2L, null, "disc" }, new object[] { 1L, 3L, 4L, "disc 2" });

            var attachments = AttachmentRecord.LoadById(database, connection);
            Assert.Equal(2, attachments.Count);
            Assert.Equal("b", attachments[1].Code);
            Assert.Equal(Blob, attachments[1].Payload);
            Assert.Null(attachments[2].Code);
            Assert.Null(attachments[2].Payload);

            var tree = TreeRecord.LoadById(database, connection);
            Assert.Equal("root", tree[1].Title);
            Assert.Null(tree[1].ParentId);
            Assert.Equal(5L, tree[1].OwnerId);
            Assert.Equal(1L, tree[2].ParentId);
            Assert.Null(tree[2].OwnerId);

            var songs = DetailRecord.LoadById(database, connection);
            var song = songs[1];
            Assert.Equal(new long?[] { 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12 },
                new[] { song.ParentId, song.OwnerId, song.GroupId, song.TypeId, song.StatusId, song.KindId, song.CategoryId, song.RegionId, song.ChannelId, song.LevelId, song.RankId });
            Assert.Equal(new double?[] { 0.25, 0.5, 0.75 }, new[] { song.Weight, song.Score, song.Ratio });
            Assert.Equal(new[] { "t", "l", "c", "n" }, new[] { song.Title, song.Label, song.Code, song.Note });
            Assert.Equal(new[] { Blob, new byte[] { 4 }, new byte[] { 5 }, new byte[] { 6 }, new byte[] { 7 } },
                new[] { song.Payload, song.Thumbnail, song.Signature, song.Checksum, song.Attachment });
            Assert.Null(songs[2].Weight);
            Assert.Null(songs[2].Ratio);
            Assert.Null(songs[2].Title);
            Assert.Null(songs[2].Attachment);

            var discs = SummaryRecord.LoadById(database, connection);
            Assert.Single(discs);
            Assert.Equal(new long?[] { 3, 4 }, new[] { discs[1].ParentId, discs[1].OwnerId });
            Assert.Equal("disc 2", discs[1].Label);
        }

        [Fact]
        public void EmptyTablesGiveEmptyResults()
        {
            foreach (var loader in Loaders)
            {
                Assert.True(loader.Value(database, connection).Count == 0, loader.Key);
            }
        }

        [Theory]
        [InlineData("BlobRecord2", "item", "pid")]
        [InlineData("LinkRecord", "genius_info", "genius_kdid")]
        [InlineData("TagRecord2", "Artist", "ROWID")]
        [InlineData("RecordBrief", "Z_3GENERICALBUM", "ZGENERICALBUM")]
        [InlineData("CompactRecord", "modified_item_info", "id")]
        [InlineData("ItemRecord2", "T_EquipmentCategory", "IDEquipmentCategory")]
        [InlineData("RecordReference", "cachetrack", "ReleaseId")]
        [InlineData("TreeRecord", "tree_record", "id")]
        public void NullIdThrows(string loader, string table, string idColumn)
        {
            Rows(table, idColumn, new object[] { null });

            Assert.Throws<InvalidCastException>(() => Loaders[loader](database, connection));

            // The loader's reader is closed on the throw, so the table can go on this connection.
            using (var command = connection.CreateCommand())
            {
                command.CommandText = "DROP TABLE " + table;
                command.ExecuteNonQuery();
            }
        }
    }
}
