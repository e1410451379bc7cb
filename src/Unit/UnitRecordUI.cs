/*
 * Binds a serialized list of record slots to one record object; each slot pairs a record type with
 * a value Text and a name Text. Apply matches the record's recordType to its concrete class and
 * asks Manage.Record.Utility for each slot's value string. Add, SetType and Remove edit the list
 * that later Apply calls walk. SetActive shows or hides a slot's two Texts directly.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using UnitS;

namespace Unit
{
	[System.Serializable]
	public class UnitRecordUI : UIBase
	{
		[SerializeField][HideInInspector] private int mCreateCount;
		[SerializeField][HideInInspector] private List<Record>	mRecords	= new List<Record>();
		public List<Record> records { get { return mRecords; } }

		public void Apply(IRecord recordData)
		{
			// Each cast is taken only when recordType matches, so at most one of the four locals
			// is non-null. A null record or an unknown type leaves all four null, and every slot
			// then shows "-".
			BatterRecord batterRecord	= null == recordData || RecordType.Batter	!= recordData.recordType ? null : recordData as BatterRecord;
			PitcherRecord pitcherRecord = null == recordData || RecordType.Pitcher	!= recordData.recordType ? null : recordData as PitcherRecord;
			TotalRecord totalRecord		= null == recordData || RecordType.Total	!= recordData.recordType ? null : recordData as TotalRecord;
			RealRecord totalRealRecord	= null == recordData || RecordType.Real		!= recordData.recordType ? null : recordData as RealRecord;


			foreach (var record in mRecords)
			{
				string value = null;
				if (null != batterRecord)	value = Manage.Record.Utility.GetRecordValueString(record.recordType, batterRecord);
				if (null != pitcherRecord)	value = Manage.Record.Utility.GetRecordValueString(record.recordType, pitcherRecord);
				if (null != totalRecord)	value = Manage.Record.Utility.GetRecordValueString(record.recordType, totalRecord);
				if (null != totalRealRecord)value = Manage.Record.Utility.GetRecordValueString(record.recordType, totalRealRecord);

				// An empty result also covers record types the utility returns nothing for.
				if (string.IsNullOrEmpty(value))
					value = "-";

				UIUtil.SetText(record.txtRecord, value);
				UIUtil.SetText(record.txtName, Manage.Record.Utility.GetRecordName(record.recordType));
			}
		}

		/// <summary>
		/// Refreshes only the labels and leaves the value Texts as they are.
		/// </summary>
		public void ApplyNames()
		{
			foreach (var record in mRecords)
				UIUtil.SetText(record.txtName, Manage.Record.Utility.GetRecordName(record.recordType));
		}

		/// <summary>
		/// A slot without a value Text is ignored, but a missing name Text is accepted.
		/// </summary>
		public void Add(UnitEnum.PlayerRecord type, Text txtValue, Text txtName)
		{
			if (null == txtValue)
				return;

			Record record		= new Record();
			record.recordType	= type;
			record.txtName		= txtName;
			record.txtRecord	= txtValue;
			mRecords.Add(record);
		}

		public void SetType(UnitEnum.PlayerRecord type, int index)
		{
			// Indexes past the end are ignored.
			if (mRecords.Count <= index)
				return;

			mRecords[index].recordType = type;
		}

		public void SetActive(int index, bool bActive)
		{
			if (mRecords.Count <= index)
				return;

			UIUtil.SetActive(mRecords[index].txtName, bActive);
			UIUtil.SetActive(mRecords[index].txtRecord, bActive);
		}

		public void Remove(UnitEnum.PlayerRecord type)
		{
			// Only the first slot with the given type is removed; any duplicates stay.
			for (var i = 0; i < mRecords.Count; i++)
			{
				if (mRecords[i].recordType == type)
				{
					mRecords.RemoveAt(i);
					return;
				}
			}
		}

		public void RemoveAll()
		{
			if (null != mRecords)
				mRecords.Clear();
		}
	}
}
