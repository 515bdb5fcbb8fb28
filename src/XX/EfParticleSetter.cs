using System.Collections.Generic;
namespace XX
{
	/// <summary>
	/// Emitters: a particle started by PtcST with a setter interval is started again on its Effect
	/// every interval frames, until its time runs out, its condition fails or the Effect is
	/// cleared. The stage runs them each frame unless the game is paused.
	/// </summary>
	public static class EfParticleSetter
	{
		private sealed class Setter
		{
			public Effect EF;
			public EfParticle P;
			public float[] Av;
			public int t;
			public int af;
		}
		public static bool pause_temporary;
		private static List<EfParticleSetter.Setter> ASetter = new List<EfParticleSetter.Setter>();
		public static EfParticle Add(Effect EF, EfParticle Def, float[] Av)
		{
			EfParticleSetter.Setter setter = new EfParticleSetter.Setter();
			setter.EF = EF;
			setter.P = Def.Clone();
			setter.P.Vars = new EfParticleVarContainer(Av);
			setter.Av = Av;
			EfParticleSetter.ASetter.Add(setter);
			IN.need_particlesetter_run = true;
			EF.emitST(Def, Av);
			return setter.P;
		}
		public static void runSetter(int fcnt)
		{
			int i = 0;
			while (i < EfParticleSetter.ASetter.Count)
			{
				EfParticleSetter.Setter setter = EfParticleSetter.ASetter[i];
				EfParticle p = setter.P;
				setter.af += fcnt;
				if (setter.EF == null || (p.setter_maxt > 0 && setter.af >= p.setter_maxt) || (p.FnSetterContinue != null && !p.FnSetterContinue()))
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
			int count = EfParticleSetter.ASetter.Count;
			for (int i = 0; i < count; i++)
			{
				EfParticleSetter.Setter setter = EfParticleSetter.ASetter[i];
				if (setter.EF == EF && setter.P.key == key)
				{
					return setter.P;
				}
			}
			return null;
		}
	}
}
