using System.Collections.Generic;
namespace XX
{
	/// <summary>
	/// Emitters: a particle started by PtcST with a setter interval is started again on its Effect
	/// every interval frames, until its condition fails or the Effect is cleared or destroyed. The
	/// stage runs them each frame unless the game is paused.
	/// </summary>
	public static class EfParticleSetter
	{
		private sealed class Setter
		{
			public Effect EF;
			public EfParticle P;
			public float[] Av;
			public int t;
		}
		public static bool pause_temporary;
		private static List<EfParticleSetter.Setter> ASetter = new List<EfParticleSetter.Setter>();
		public static void Add(Effect EF, EfParticle P, float[] Av)
		{
			EfParticleSetter.Setter setter = new EfParticleSetter.Setter();
			setter.EF = EF;
			setter.P = P;
			setter.Av = Av;
			EfParticleSetter.ASetter.Add(setter);
			IN.need_particlesetter_run = true;
			EF.emitST(P, Av);
		}
		public static void runSetter(int fcnt)
		{
			int i = 0;
			while (i < EfParticleSetter.ASetter.Count)
			{
				EfParticleSetter.Setter setter = EfParticleSetter.ASetter[i];
				EfParticle p = setter.P;
				if (setter.EF == null || (p.FnSetterContinue != null && !p.FnSetterContinue()))
				{
					EfParticleSetter.ASetter.RemoveAt(i);
					continue;
				}
				setter.t += fcnt;
				while (setter.t >= p.setter_intv)
				{
					setter.t -= p.setter_intv;
					setter.EF.emitST(p, setter.Av);
				}
				i++;
			}
			IN.need_particlesetter_run = EfParticleSetter.ASetter.Count > 0;
		}
		public static void removeFor(Effect EF)
		{
			EfParticleSetter.ASetter.RemoveAll((EfParticleSetter.Setter S) => S.EF == EF);
			IN.need_particlesetter_run = EfParticleSetter.ASetter.Count > 0;
		}
		public static EfParticle getRunning(Effect EF, string key)
		{
			EfParticleSetter.Setter setter = EfParticleSetter.ASetter.Find((EfParticleSetter.Setter S) => S.EF == EF && S.P.key == key);
			return (setter != null) ? setter.P : null;
		}
	}
}
