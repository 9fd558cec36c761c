using EtiVo.Lib;

namespace EtiVo.Service.Api
{
	/// <summary>
	/// Contains the id of a newly created AutoTiVo entry.
	/// </summary>
	public class AutoTiVoEntryCreatedResult : Result
	{
		public override void Read()
		{
			// Id stays null when the answer has no id attribute.
			m_id = Reader.GetAttribute(XmlStrings.AutoTiVoList.Id);
		}

		public string Id
		{
			get { return m_id; }
		}

		private string m_id;
	}
}
