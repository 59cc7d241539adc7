-- The tables the loaders read, without NOT NULL so a test can store a NULL id,
-- and with DOUBLE for REAL: Mono.Data.Sqlite gives Single for a REAL column, System.Data.SQLite gives Double.
CREATE TABLE Z_17SONGS (
  id INTEGER,
  parent_id INTEGER,
  owner_id INTEGER,
  group_id INTEGER,
  type_id INTEGER,
  status_id INTEGER,
  kind_id INTEGER,
  category_id INTEGER,
  region_id INTEGER,
  channel_id INTEGER,
  level_id INTEGER,
  rank_id INTEGER,
  weight DOUBLE,
  score DOUBLE,
  ratio DOUBLE,
  title TEXT,
  label TEXT,
  code TEXT,
  note TEXT,
  payload BLOB,
  thumbnail BLOB,
  signature BLOB,
  checksum BLOB,
  attachment BLOB
);
CREATE TABLE Z_17STYLESONGDISCS (
  id INTEGER,
  parent_id INTEGER,
  owner_id INTEGER,
  label TEXT
);
CREATE TABLE cachetrack (
  ReleaseId INTEGER,
  LabelId INTEGER,
  ArtistId INTEGER,
  ArtistNonFeatured1Id INTEGER,
  ArtistFeatured1Id INTEGER,
  ArtistFeatured2Id INTEGER,
  RemixerId INTEGER,
  ConductorId INTEGER,
  OrchestraId INTEGER,
  PerformerId INTEGER,
  PerformerFeatured1Id INTEGER,
  KnownLastDigit,
  AlbumPrimaryArtLarge BLOB,
  AlbumPrimaryArtSmall BLOB,
  AlbumPrimaryArtTiny BLOB,
  AlbumSecondaryArtLarge BLOB,
  AlbumSecondaryArtSmall BLOB,
  AlbumSecondaryArtTiny,
  DisplayArtist TEXT,
  Title TEXT,
  TrackPosition TEXT,
  trackid
);
CREATE TABLE apitrack (
  AlbumPosition INTEGER,
  TrackCount DOUBLE,
  KnownLastDigit DOUBLE,
  EditorialReleaseDate DOUBLE,
  GlobalReleaseDate TEXT,
  TrackPosition TEXT,
  Version TEXT,
  PrimaryArtLarge,
  PrimaryArtSmall,
  PrimaryArtTiny,
  ReleaseId INTEGER
);
CREATE TABLE cacheartist (
  ArtistId INTEGER,
  DisplayArtist TEXT,
  PrimaryArtLarge BLOB
);
CREATE TABLE item (
  pid INTEGER,
  artist_pid INTEGER,
  album_pid INTEGER,
  genre_pid INTEGER,
  album_artist_pid INTEGER,
  radio_station_pid INTEGER,
  offline_availability BLOB,
  rating BLOB,
  delegate_universal_store_collection_id,
  delegate_universal_store_id,
  feat_artist_pid INTEGER,
  composer_pid INTEGER,
  video_track_pid INTEGER,
  video_movie_pid INTEGER,
  video_show_pid INTEGER,
  video_episode_pid INTEGER,
  video_season_pid INTEGER,
  video_extra_pid INTEGER,
  explicit_rating INTEGER,
  art_available BLOB,
  art_cache_delta_id INTEGER,
  category_type_pid BLOB,
  grouping_key_pid INTEGER
);
CREATE TABLE modified_item_info (
  id INTEGER,
  fk_db_item_modified_item_info_id INTEGER,
  fk_db_item_modified_file_info_id INTEGER,
  persistent_id INTEGER,
  version INTEGER
);
CREATE TABLE item_grouping (
  grouping_key TEXT,
  pid INTEGER
);
CREATE TABLE T_MachineControlVariable (
  IDMachineControlVariable INTEGER,
  IDCimVariableControl INTEGER,
  IDMachineControlAction INTEGER,
  IDDefControlMode INTEGER,
  Persistent INTEGER,
  PersistentDirty INTEGER,
  NotVisible INTEGER,
  IDDefRowAction INTEGER,
  IDDefRowState INTEGER,
  IDDefDataType INTEGER,
  IDFavoriteRule INTEGER,
  IDLinked INTEGER,
  IDTicket INTEGER,
  ExtID TEXT,
  RowTimestamp BLOB,
  RowDeleteTimestamp BLOB
);
CREATE TABLE modified_item_link (
  id INTEGER,
  fk_db_item_modified_item_info_id INTEGER,
  fk_db_item_modified_file_info_id INTEGER,
  fk_db_item_modified_dir_info_id INTEGER,
  fk_db_item_modified_playlist_info_id INTEGER,
  fk_db_item_modified_app_info_id INTEGER,
  fk_db_item_modified_station_info_id INTEGER,
  fk_db_item_modified_podcast_info_id INTEGER,
  fk_db_item_modified_vod_info_id INTEGER,
  fk_db_item_modified_tones_info_id INTEGER,
  fk_db_item_modified_book_info_id INTEGER,
  fk_db_item_modified_db_item_attributes_id INTEGER,
  fk_db_item_modifyinfo_id INTEGER,
  dd_operation INTEGER,
  transfer_identifier DOUBLE,
  db_media_path TEXT,
  db_item_id TEXT,
  client_item_id TEXT,
  artwork_image BLOB,
  md5_sum BLOB
);
CREATE TABLE T_EquipmentCategory (
  IDEquipmentCategory INTEGER,
  IDParent INTEGER,
  IDCimMachineProcess INTEGER,
  IDDefRowAction INTEGER,
  IDDefRowState INTEGER,
  IDFavoriteRule INTEGER,
  RowTimestamp BLOB,
  RowDeleteTimestamp BLOB
);
CREATE TABLE TrackMediaFeatures (
  track_key INTEGER,
  is_music_show INTEGER,
  is_video INTEGER,
  is_audiobook INTEGER,
  media_attributes
);
CREATE TABLE genius_info (
  genius_kdid INTEGER,
  genius_item_pid INTEGER,
  genius_ref_item_pid INTEGER
);
CREATE TABLE Genre (
  "ROWID" INTEGER,
  name TEXT,
  type
);
CREATE TABLE MusicTrack (
  track_key INTEGER,
  album_key INTEGER,
  name TEXT,
  duration DOUBLE,
  media_type INTEGER,
  extern_format INTEGER,
  album_track_number INTEGER,
  total_album_tracks INTEGER,
  disk_number INTEGER,
  total_album_discs INTEGER,
  genre TEXT,
  extern_sync_id TEXT,
  volume_adjustment DOUBLE,
  playback_gain DOUBLE
);
CREATE TABLE container_item (
  container_pid INTEGER,
  item_pid INTEGER,
  position INTEGER
);
CREATE TABLE Z_3GENERICALBUM (
  ZGENERICALBUM INTEGER,
  ZGENERICSORTARTIST INTEGER,
  ZGENERICSORTALBUM INTEGER,
  ZTITLEORDER INTEGER,
  Z_3GENERICARTIST INTEGER
);
CREATE TABLE ZGENERICTRACK (
  ZGENERICALBUMARTIST INTEGER,
  ZGENERICALBUMVOLUME INTEGER,
  ZGENERICAVERAGEAUDIOSAMPLERATE DOUBLE,
  ZGENERICCOMPOSER INTEGER,
  ZGENERICGENRE INTEGER,
  ZGENERICLOCALINFO INTEGER,
  ZGENERICSORTALBUM INTEGER,
  ZGENERICSORTALBUMARTIST INTEGER,
  ZGENERICSORTARTIST INTEGER,
  ZGENERICSORTCOMPOSER INTEGER,
  ZGENERICSORTGENRE INTEGER,
  ZITEM INTEGER,
  ZATMOSMETADATA BLOB,
  ZPERSISTENTID BLOB,
  ZSTORETITLE TEXT,
  ZURL TEXT,
  ZZZTMPMEDIAKIND TEXT,
  Z_3GENERICALBUMARTIST INTEGER,
  Z_3GENERICALBUM INTEGER,
  Z_3GENERICGENRE INTEGER
);
CREATE TABLE modified_date_info (
  id INTEGER,
  fk_db_item_modified_item_info_id INTEGER,
  fk_db_item_modified_file_info_id INTEGER,
  persistent_id INTEGER,
  fk_db_item_modifyinfo_id INTEGER,
  dd_operation INTEGER,
  fk_db_item_modified_dir_info_id INTEGER,
  db_item_id TEXT,
  artwork_image BLOB
);
CREATE TABLE Artist (
  "ROWID" INTEGER,
  name TEXT
);
CREATE TABLE attachment_record (
  id INTEGER,
  code TEXT,
  payload BLOB
);
CREATE TABLE tree_record (
  id INTEGER,
  title TEXT,
  parent_id INTEGER,
  owner_id INTEGER
);
