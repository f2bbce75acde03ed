using System.Reflection;
using Dorlaren.xSyncSettingLib.UI;
using Xunit;

namespace xSyncClassroom.Tests.Settings
{
    /// <summary>
    /// xSyncSettingLib, the settings library: what a preset's view models keep when the preset is cloned
    /// (only the view models that load without WPF presentation assemblies).
    /// </summary>
    public class PresetCloneTests
    {
        private static T CloneOf<T>(T source)
        {
            // Clone() is internal to the settings library; the preset clone calls it the same way.
            MethodInfo clone = typeof(T).GetMethod("Clone", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            return (T)clone.Invoke(source, null);
        }

        [Fact]
        public void AdminUpdateClone_KeepsClientSoftwareVersionUp()
        {
            var source = new AdminUpdateViewModel { UseClientSoftwareVersionUp = true };

            AdminUpdateViewModel cloned = CloneOf(source);

            Assert.NotSame(source, cloned);
            Assert.True(cloned.UseClientSoftwareVersionUp);
        }
    }
}
