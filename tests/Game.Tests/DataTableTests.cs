using MobileClient;
using Xunit;

namespace Game.Tests
{
	// The data tables as the screens reach them: SystemEnv's TableManager reading Resources/table/<Table>.
	public class DataTableTests
	{
		static TableManager Tables()
		{
			SystemEnv.GetInstance().Init();
			return SystemEnv.GetInstance().GetManager<TableManager>();
		}

		[Fact]
		public void TableLoadsAndLooksUpByKey()
		{
			WeaponLotteryCostTable costs = Tables().GetTable<WeaponLotteryCostTable>();

			WeaponLotteryCost jadeOnce = costs.GetRecordByKey(2, 1);
			Assert.Equal(2, jadeOnce.Type);
			Assert.Equal(1, jadeOnce.Num);
			Assert.True(jadeOnce.Cost > 0);
			Assert.Null(costs.GetRecordByKey(2, 99));
		}

		[Fact]
		public void DefaultWeaponIsInTheWeaponTable()
		{
			WeaponTable weapons = Tables().GetTable<WeaponTable>();

			Assert.Equal(501u, weapons.GetRecordByKey(501).WeaponID);
			Assert.Null(weapons.GetRecordByKey(0));
		}
	}
}
