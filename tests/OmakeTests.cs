using Player;
using XX;
using Xunit;

public class OmakeTests
{
	[Fact]
	public void Probe()
	{
		Session s = Kit.WithScores("0,0,0,0,0,0,0,0,72000,0").Start();
		s.Step(10);
		s.Press("Z");
		s.Step(100);
		var btns = Kit.Field<BtnContainer<aBtn>>(Kit.Find<TitleSelector>(), "Btns");
		for (int i = 0; i < btns.Length; i++) System.Console.WriteLine(btns.Get(i).title + " " + Kit.Field<bool>(btns.Get(i), "is_locked") + " " + btns.Get(i).transform.position + " " + btns.Get(i).isFocused());
		s.Press("DownArrow"); s.Step(5);
		for (int i = 0; i < btns.Length; i++) System.Console.WriteLine(btns.Get(i).title + " " + btns.Get(i).isFocused());
		s.Press("Z"); s.Step(100);
		SpineViewer v = Kit.Find<SpineViewer>();
		System.Console.WriteLine("viewer " + v);
		var sel = Kit.Field<BtnContainer<aBtn>>(v, "Selector");
		for (int i = 0; i < sel.Length; i++) System.Console.WriteLine(sel.Get(i).title + " " + sel.Get(i).transform.position + " " + sel.Get(i).isFocused());
		var cmd = Kit.Field<BtnContainer<aBtn>>(v, "Command");
		for (int i = 0; i < cmd.Length; i++) System.Console.WriteLine(cmd.Get(i).title + " " + cmd.Get(i).transform.position + " " + cmd.Get(i).isFocused());
		CSPIC c = Kit.Field<CSPIC>(v, "CsPic");
		var sa = Kit.Field<Spine.Unity.SkeletonAnimation>(c, "charaAnim");
		System.Console.WriteLine("anim " + sa.skeletonDataAsset.skeletonJSON.name + " " + sa.state.GetCurrent(0).Animation.Name + " " + sa.state.GetCurrent(0).trackTime + " " + c.transform.position + " " + c.transform.lossyScale);
		foreach (var l in s.Lines) System.Console.WriteLine(l);
	}
}
