using System.Linq;
using UnityEngine;
using Xunit;

public class EditorTests : Play
{
    static readonly string[] Bones = { "Hips", "Head", "Hand L", "Hand R" };

    [Fact]
    public void EachToolPutsTheCopysHitBoxesOnItsOwnBonesFoundByName()
    {
        foreach (string tool in new[] { "copynow", "CopyHitBoxes" })
        {
            Program.Start(true);
            Steps(tool);
            GameObject copy = GameObject.Find("Copy0");
            HitBox[] boxes = copy.GetComponent<HitBoxesScript>().hitBoxes;
            Assert.Equal(Bones, boxes.Select(b => b.position.name));
            Assert.All(boxes, b => Assert.Same(copy.transform, b.position.root));
            Assert.False(Find<ChangerBone>().copynow);
        }
    }

    [Fact]
    public void CopyListGivesEveryModelTheOriginalsSharedHitBoxesEndingOnTheLast()
    {
        Program.Start(true);
        Steps("copyListnow");
        GameObject[] copies = EngineHost.Objects.Where(o => o.name.StartsWith("Copy")).ToArray();
        HitBoxesScript[] scripts = copies.Select(c => c.GetComponent<HitBoxesScript>()).ToArray();
        Assert.Equal(2, scripts.Count(s => s != null));
        Assert.All(scripts.SelectMany(s => s.hitBoxes), b => Assert.Same(copies[1].transform, b.position.root));
        Assert.Equal(new[] { false, true }, copies.Select(c => c.activeSelf));
        Assert.False(Find<ChangerBone>().copyListnow);
    }
}
