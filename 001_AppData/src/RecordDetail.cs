using System;
using System.Collections.Generic;
using System.Data.Common;

namespace App.Data
{
	#region Support Types

	internal class RecordDetail
	{
		private Int64 _id;
		private Int64? _number1;
		private Int64? _number2;
		private Int64? _number3;
		private Int64? _number4;
		private Int64? _number5;
		private Int64? _number6;
		private Int64? _number7;
		private Int64? _number8;
		private Int64? _number9;
		private Int64? _number10;
		private Int64? _number11;
		private Int64? _number12;
		private Int64? _number13;
		private Double? _measure;
        private String _text1;
        private String _text2;
        private String _text3;
        private Byte[] _data1;
        private Byte[] _data2;

		#region Properties

		internal Int64 Id
		{
			get { return _id; }
		}

		internal Int64? Number1
		{
			get { return _number1; }
		}

		internal Int64? Number2
		{
			get { return _number2; }
		}

		internal Int64? Number3
		{
			get { return _number3; }
		}

		internal Int64? Number4
		{
			get { return _number4; }
		}

		internal Int64? Number5
		{
			get { return _number5; }
		}

		internal Int64? Number6
		{
			get { return _number6; }
		}

		internal Int64? Number7
		{
			get { return _number7; }
		}

		internal Int64? Number8
		{
			get { return _number8; }
		}

		internal Int64? Number9
		{
			get { return _number9; }
		}

		internal Int64? Number10
		{
			get { return _number10; }
		}

		internal Int64? Number11
		{
			get { return _number11; }
		}

		internal Int64? Number12
		{
			get { return _number12; }
		}

		internal Int64? Number13
		{
			get { return _number13; }
		}

		internal Double? Measure
		{
			get { return _measure; }
		}

		internal String Text1
		{
			get { return _text1; }
		}

		internal String Text2
		{
			get { return _text2; }
		}

		internal String Text3
		{
			get { return _text3; }
		}

		internal Byte[] Data1
		{
			get { return _data1; }
		}

		internal Byte[] Data2
		{
			get { return _data2; }
		}

		#endregion

		internal static Dictionary<Int64, RecordDetail> Load(Database schema, DbConnection connection, DbTransaction transaction = null)
		{
			Dictionary<Int64, RecordDetail> returns = new Dictionary<long, RecordDetail>();

			using (DbCommand command = schema.CreateCommand("SELECT [ZGENERICALBUMARTIST], [ZGENERICALBUMVOLUME], [ZGENERICAVERAGEAUDIOSAMPLERATE], [ZGENERICCOMPOSER], [ZGENERICGENRE], [ZGENERICLOCALINFO], [ZGENERICSORTALBUM], [ZGENERICSORTALBUMARTIST], [ZGENERICSORTARTIST], [ZGENERICSORTCOMPOSER], [ZGENERICSORTGENRE], [ZITEM], [ZATMOSMETADATA], [ZPERSISTENTID], [ZSTORETITLE], [ZURL], [ZZZTMPMEDIAKIND] FROM [ZGENERICTRACK];", connection, transaction))
			using (DbDataReader reader = command.ExecuteReader())
			{
			    int currOrdinalId = reader.GetOrdinal("ZITEM");
                int currOrdinalNumber1 = reader.GetOrdinal("ZGENERICALBUMVOLUME");
                int currOrdinalNumber2 = reader.GetOrdinal("ZGENERICALBUMARTIST");
                int currOrdinalNumber3 = reader.GetOrdinal("ZGENERICALBUMARTIST");
                int currOrdinalNumber4 = reader.GetOrdinal("ZGENERICGENRE");
                int currOrdinalNumber5 = reader.GetOrdinal("ZGENERICALBUMARTIST");
                int currOrdinalNumber6 = reader.GetOrdinal("ZGENERICCOMPOSER");
                int currOrdinalNumber7 = reader.GetOrdinal("ZGENERICSORTALBUMARTIST");
                int currOrdinalNumber8 = reader.GetOrdinal("ZGENERICSORTALBUM");
                int currOrdinalNumber9 = reader.GetOrdinal("ZGENERICSORTGENRE");
                int currOrdinalNumber10 = reader.GetOrdinal("ZGENERICSORTARTIST");
                int currOrdinalNumber11 = reader.GetOrdinal("ZGENERICSORTGENRE");
                int currOrdinalNumber12 = reader.GetOrdinal("ZGENERICSORTCOMPOSER");
                int currOrdinalNumber13 = reader.GetOrdinal("ZGENERICLOCALINFO");
                int currOrdinalMeasure = reader.GetOrdinal("ZGENERICAVERAGEAUDIOSAMPLERATE");
                int currOrdinalText1 = reader.GetOrdinal("ZURL");
                int currOrdinalText2 = reader.GetOrdinal("ZSTORETITLE");
                int currOrdinalText3 = reader.GetOrdinal("ZZZTMPMEDIAKIND");
                int currOrdinalData1 = reader.GetOrdinal("ZPERSISTENTID");
                int currOrdinalData2 = reader.GetOrdinal("ZATMOSMETADATA");

				while (reader.Read())
				{
					RecordDetail currentRecordDetail = new RecordDetail();
					if (currOrdinalId >= 0)
						currentRecordDetail._id = (Int64)reader.GetValue(currOrdinalId);

					if (currOrdinalNumber1 >= 0)
						currentRecordDetail._number1 = reader.IsDBNull(currOrdinalNumber1) ? null : reader.GetValue(currOrdinalNumber1) as Int64?;

					if (currOrdinalNumber2 >= 0)
						currentRecordDetail._number2 = reader.IsDBNull(currOrdinalNumber2) ? null : reader.GetValue(currOrdinalNumber2) as Int64?;

					if (currOrdinalNumber3 >= 0)
						currentRecordDetail._number3 = reader.IsDBNull(currOrdinalNumber3) ? null : reader.GetValue(currOrdinalNumber3) as Int64?;

					if (currOrdinalNumber4 >= 0)
						currentRecordDetail._number4 = reader.IsDBNull(currOrdinalNumber4) ? null : reader.GetValue(currOrdinalNumber4) as Int64?;

					if (currOrdinalNumber5 >= 0)
						currentRecordDetail._number5 = reader.IsDBNull(currOrdinalNumber5) ? null : reader.GetValue(currOrdinalNumber5) as Int64?;

					if (currOrdinalNumber6 >= 0)
						currentRecordDetail._number6 = reader.IsDBNull(currOrdinalNumber6) ? null : reader.GetValue(currOrdinalNumber6) as Int64?;

					if (currOrdinalNumber7 >= 0)
						currentRecordDetail._number7 = reader.IsDBNull(currOrdinalNumber7) ? null : reader.GetValue(currOrdinalNumber7) as Int64?;

					if (currOrdinalNumber8 >= 0)
						currentRecordDetail._number8 = reader.IsDBNull(currOrdinalNumber8) ? null : reader.GetValue(currOrdinalNumber8) as Int64?;

					if (currOrdinalNumber9 >= 0)
						currentRecordDetail._number9 = reader.IsDBNull(currOrdinalNumber9) ? null : reader.GetValue(currOrdinalNumber9) as Int64?;

					if (currOrdinalNumber10 >= 0)
						currentRecordDetail._number10 = reader.IsDBNull(currOrdinalNumber10) ? null : reader.GetValue(currOrdinalNumber10) as Int64?;

					if (currOrdinalNumber11 >= 0)
						currentRecordDetail._number11 = reader.IsDBNull(currOrdinalNumber11) ? null : reader.GetValue(currOrdinalNumber11) as Int64?;

					if (currOrdinalNumber12 >= 0)
						currentRecordDetail._number12 = reader.IsDBNull(currOrdinalNumber12) ? null : reader.GetValue(currOrdinalNumber12) as Int64?;

					if (currOrdinalNumber13 >= 0)
						currentRecordDetail._number13 = reader.IsDBNull(currOrdinalNumber13) ? null : reader.GetValue(currOrdinalNumber13) as Int64?;

					if (currOrdinalMeasure >= 0)
						currentRecordDetail._measure = reader.IsDBNull(currOrdinalMeasure) ? null : reader.GetValue(currOrdinalMeasure) as Double?;

					if (currOrdinalText1 >= 0)
						currentRecordDetail._text1 = reader.IsDBNull(currOrdinalText1) ? null : reader.GetValue(currOrdinalText1) as String;

					if (currOrdinalText2 >= 0)
						currentRecordDetail._text2 = reader.IsDBNull(currOrdinalText2) ? null : reader.GetValue(currOrdinalText2) as String;

					if (currOrdinalText3 >= 0)
						currentRecordDetail._text3 = reader.IsDBNull(currOrdinalText3) ? null : reader.GetValue(currOrdinalText3) as String;

					if (currOrdinalData1 >= 0)
						currentRecordDetail._data1 = reader.IsDBNull(currOrdinalData1) ? null : reader.GetValue(currOrdinalData1) as Byte[];

					if (currOrdinalData2 >= 0)
						currentRecordDetail._data2 = reader.IsDBNull(currOrdinalData2) ? null : reader.GetValue(currOrdinalData2) as Byte[];

					returns[currentRecordDetail._id] = currentRecordDetail;
				}
			}

			return returns;
		}
	}

	internal class RecordSummary2
	{
		private Int64 _id;
		private Int64? _number1;
		private Int64? _number2;
		private Int64? _number3;
		private Int64? _number4;
		private Int64? _number5;
		private Int64? _number6;
		private String _text1;
		private Byte[] _data1;

		internal Int64 Id
		{
			get { return _id; }
		}

		internal Int64? Number1
		{
			get { return _number1; }
		}

		internal Int64? Number2
		{
			get { return _number2; }
		}

		internal Int64? Number3
		{
			get { return _number3; }
		}

		internal Int64? Number4
		{
			get { return _number4; }
		}

		internal Int64? Number5
		{
			get { return _number5; }
		}

		internal Int64? Number6
		{
			get { return _number6; }
		}

		internal String Text1
		{
			get { return _text1; }
		}

		internal Byte[] Data1
		{
			get { return _data1; }
		}

		internal static Dictionary<Int64, RecordSummary2> Load(Database schema, DbConnection connection, DbTransaction transaction = null)
		{
			Dictionary<Int64, RecordSummary2> returns = new Dictionary<long, RecordSummary2>();

			using (DbCommand command = schema.CreateCommand("SELECT [ZGENERICALBUMVOLUME], [ZGENERICGENRE], [ZGENERICLOCALINFO], [Z_3GENERICALBUMARTIST], [Z_3GENERICALBUM], [Z_3GENERICGENRE], [ZITEM], [ZATMOSMETADATA], [ZPERSISTENTID] FROM [ZGENERICTRACK];", connection, transaction))
			using (DbDataReader reader = command.ExecuteReader())
			{
			    int currOrdinalId = reader.GetOrdinal("ZITEM");
                int currOrdinalNumber1 = reader.GetOrdinal("ZGENERICALBUMVOLUME");
                int currOrdinalNumber2 = reader.GetOrdinal("Z_3GENERICALBUMARTIST");
                int currOrdinalNumber3 = reader.GetOrdinal("Z_3GENERICALBUM");
                int currOrdinalNumber4 = reader.GetOrdinal("Z_3GENERICGENRE");
                int currOrdinalNumber5 = reader.GetOrdinal("ZGENERICGENRE");
                int currOrdinalNumber6 = reader.GetOrdinal("ZGENERICLOCALINFO");
                int currOrdinalText1 = reader.GetOrdinal("ZPERSISTENTID");
                int currOrdinalData1 = reader.GetOrdinal("ZATMOSMETADATA");

				while (reader.Read())
				{
					RecordSummary2 currentRecordSummary = new RecordSummary2();
					if (currOrdinalId >= 0)
						currentRecordSummary._id = (Int64)reader.GetValue(currOrdinalId);

					if (currOrdinalNumber1 >= 0)
						currentRecordSummary._number1 = reader.IsDBNull(currOrdinalNumber1) ? null : reader.GetValue(currOrdinalNumber1) as Int64?;

					if (currOrdinalNumber2 >= 0)
						currentRecordSummary._number2 = reader.IsDBNull(currOrdinalNumber2) ? null : reader.GetValue(currOrdinalNumber2) as Int64?;

					if (currOrdinalNumber3 >= 0)
						currentRecordSummary._number3 = reader.IsDBNull(currOrdinalNumber3) ? null : reader.GetValue(currOrdinalNumber3) as Int64?;

					if (currOrdinalNumber4 >= 0)
						currentRecordSummary._number4 = reader.IsDBNull(currOrdinalNumber4) ? null : reader.GetValue(currOrdinalNumber4) as Int64?;

					if (currOrdinalNumber5 >= 0)
						currentRecordSummary._number5 = reader.IsDBNull(currOrdinalNumber5) ? null : reader.GetValue(currOrdinalNumber5) as Int64?;

					if (currOrdinalNumber6 >= 0)
						currentRecordSummary._number6 = reader.IsDBNull(currOrdinalNumber6) ? null : reader.GetValue(currOrdinalNumber6) as Int64?;

					if (currOrdinalText1 >= 0)
						currentRecordSummary._text1 = reader.IsDBNull(currOrdinalText1) ? null : reader.GetValue(currOrdinalText1) as String;

					if (currOrdinalData1 >= 0)
						currentRecordSummary._data1 = reader.IsDBNull(currOrdinalData1) ? null : reader.GetValue(currOrdinalData1) as Byte[];

					returns[currentRecordSummary._id] = currentRecordSummary;
				}
			}

			return returns;
		}
	}

	#endregion
}
