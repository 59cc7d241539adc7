using System;
using System.Collections.Generic;
using System.Data.Common;

namespace App.Data
{
	#region Support Types

	internal class RecordBrief
	{
		private Int64 _id;
		private Int64? _number1;
		private Int64? _number2;
		private Int64? _number3;
		private Int64? _number4;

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

		internal static Dictionary<Int64, RecordBrief> Load(Database schema, DbConnection connection, DbTransaction transaction = null)
		{
			Dictionary<Int64, RecordBrief> returns = new Dictionary<long, RecordBrief>();

			using (DbCommand command = schema.CreateCommand("SELECT [ZGENERICALBUM], [ZGENERICSORTARTIST], [ZGENERICSORTALBUM], [ZTITLEORDER], [Z_3GENERICARTIST] FROM [Z_3GENERICALBUM];", connection, transaction))
			using (DbDataReader reader = command.ExecuteReader())
			{
			    int currOrdinalId = reader.GetOrdinal("ZGENERICALBUM");
                int currOrdinalNumber1 = reader.GetOrdinal("ZTITLEORDER");
                int currOrdinalNumber2 = reader.GetOrdinal("Z_3GENERICARTIST");
                int currOrdinalNumber3 = reader.GetOrdinal("ZGENERICSORTALBUM");
                int currOrdinalNumber4 = reader.GetOrdinal("ZGENERICSORTARTIST");

				while (reader.Read())
				{
					RecordBrief currentRecordBrief = new RecordBrief();
					if (currOrdinalId >= 0)
						currentRecordBrief._id = (Int64)reader.GetValue(currOrdinalId);

					if (currOrdinalNumber1 >= 0)
						currentRecordBrief._number1 = reader.IsDBNull(currOrdinalNumber1) ? null : reader.GetValue(currOrdinalNumber1) as Int64?;

					if (currOrdinalNumber2 >= 0)
						currentRecordBrief._number2 = reader.IsDBNull(currOrdinalNumber2) ? null : reader.GetValue(currOrdinalNumber2) as Int64?;

					if (currOrdinalNumber3 >= 0)
						currentRecordBrief._number3 = reader.IsDBNull(currOrdinalNumber3) ? null : reader.GetValue(currOrdinalNumber3) as Int64?;

					if (currOrdinalNumber4 >= 0)
						currentRecordBrief._number4 = reader.IsDBNull(currOrdinalNumber4) ? null : reader.GetValue(currOrdinalNumber4) as Int64?;

					returns[currentRecordBrief._id] = currentRecordBrief;
				}
			}

			return returns;
		}
	}

	#endregion
}
