using System.Linq;
using I2.Loc;
using Xunit;
using static Game.Tests.PlayerTests;

namespace Game.Tests
{
    // Bench work on the player's part models.
    public class PlayerBenchTests
    {
        // Free Build's prebuilds on the workbenches: the one with two drives is complete; at the dusty one the side panel
        // comes off (the parts carry their dust), a water-cooled GPU and a pump-reservoir go in, and two pipes laid
        // between their fittings close the loop.
        [Fact]
        public void FreeBuildPrebuildsAreCompleteAndTakeACustomWaterLoop()
        {
            InPlayer(() =>
            {
                Run("wait 150", "click freePlay", "click Workshop_V2", "click confirm", "wait 300", "click dismiss");
                WorkStation[] benches = UnityEngine.Object.FindObjectsOfType<WorkStation>().Where(w => w.name.StartsWith("bench")).OrderBy(w => w.name).ToArray();
                Assert.True(benches[0].m_slot.GetComputer().CheckStatus(out _));
                Case dusty = benches[1].m_slot.GetCaseInSlot();
                Run("look bench2", "key Left Mouse Button", "key 2", "look sidePanel", "hold Left Mouse Button 60", "wait 120");
                Assert.Contains("text: " + ScriptLocalization.PCStatus.INCOMPLETE_CASE, Screen());
                Assert.Contains(dusty.GetComponentsInChildren<ComponentDust>(), d => d.GetPartInstance().GetFilth() > 0f);

                Run("look GPU_SLOW", "hold Left Mouse Button 60", "wait 120",
                    "key 1", "type searchBar Hydro", "wait 20", "click installBtn", "look GPU_FAST_WC", "hold Left Mouse Button 60", "wait 200",
                    "key 1", "type searchBar Pump", "wait 20", "click installBtn", "look WC_RESERVOIR", "hold Left Mouse Button 60", "wait 200",
                    "key 4", "look reservoirOut", "hold Left Mouse Button 60", "look gpuBlockIn", "hold Left Mouse Button 60",
                    "look gpuBlockOut", "hold Left Mouse Button 60", "look reservoirIn", "hold Left Mouse Button 60", "wait 5");
                Assert.True(dusty.reservoirSlots[0].GetComponent().m_loop.IsComplete());
            });
        }
    }
}
