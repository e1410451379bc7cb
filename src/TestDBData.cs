/*
 * Test record with one int holder and one float holder. Set copies keys and values from another
 * record and needs this record's holders already assigned, since the constructor leaves them null.
 */
using Manage;

public class TestDBData : DBBase
{
	public IntDB testValue_I;
	public FloatDB testValue_F;

	public TestDBData()
	{

	}

	public void Set(TestDBData data)
	{
		testValue_I.Set(data.testValue_I.key, data.testValue_I.value);
		testValue_F.Set(data.testValue_F.key, data.testValue_F.value);
	}
}
