using LuaInterface;
using Xunit;

namespace Game.Tests
{
    public class LuaBindingTests
    {
        [Fact]
        public void LuaReadsEnumsAndCallsStaticLibraries()
        {
            GameLua.Start();
            var r = GameLua.Run("return ActorCamp.Camp_A == ActorCamp.IntToEnum(0), LuaBit.And(6, 3)");
            Assert.Equal(true, r[0]);
            Assert.Equal(2.0, System.Convert.ToDouble(r[1]));
        }

        [Fact]
        public void WrongArgumentRaisesLuaErrorNamingTheCall()
        {
            GameLua.Start();
            var e = Assert.Throws<LuaException>(() => GameLua.Run("LuaBit.And('x')"));
            Assert.Contains("And", e.Message);
        }
    }
}
