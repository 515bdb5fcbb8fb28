using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Audio;
using Unity.Collections;
using XX;
using PixelLiner;
namespace XX
{
	public static class X
	{
		public static bool D;
		public static bool DEBUG;
		public static bool DEBUG_PLAYER;
		public static bool DEBUGNOSND;
		public static int AF;
		public static float PI;
		public static float PI2;
		public static IN _stage;
		public static void init1() { throw new NotImplementedException(); }
		public static void de(string s, object o = null) { throw new NotImplementedException(); }
		public static void dl(string s, bool b = false) { throw new NotImplementedException(); }
		public static float Abs(float v) { throw new NotImplementedException(); }
		public static float absmin(float v, float max) { throw new NotImplementedException(); }
		public static int Int(float v) { throw new NotImplementedException(); }
		public static int IntC(float v) { throw new NotImplementedException(); }
		public static int IntR(float v) { throw new NotImplementedException(); }
		public static T Mn<T>(T a, T b) { throw new NotImplementedException(); }
		public static T Mx<T>(T a, T b) { throw new NotImplementedException(); }
		public static T MMX<T>(T min, T v, T max) { throw new NotImplementedException(); }
		public static bool BTW(float min, float v, float max) { throw new NotImplementedException(); }
		public static bool BTWW(float min, float v, float max) { throw new NotImplementedException(); }
		public static bool isCovering(int a0, int a1, int b0, int b1, float extend) { throw new NotImplementedException(); }
		public static bool isContaining(int a0, int a1, int b0, int b1, float extend) { throw new NotImplementedException(); }
		public static float MPF(bool f) { throw new NotImplementedException(); }
		public static float Pow(float v, int n) { throw new NotImplementedException(); }
		public static float Nm(string s, float def) { throw new NotImplementedException(); }
		public static float Nm(int v, float def) { throw new NotImplementedException(); }
		public static float NI(int n, float a, float t) { throw new NotImplementedException(); }
		public static float NAIBUN_I(float a, float b, float t) { throw new NotImplementedException(); }
		public static float BEZIER_I(float a, float b, float c, float d, float t) { throw new NotImplementedException(); }
		public static float VALWALK(float v, float dep, float spd) { throw new NotImplementedException(); }
		public static float GA01(float a, float b, float c, float d) { throw new NotImplementedException(); }
		public static float Sin(float r) { throw new NotImplementedException(); }
		public static float Cos(float r) { throw new NotImplementedException(); }
		public static float Cos0(float r) { throw new NotImplementedException(); }
		public static float SINI(float t, float period) { throw new NotImplementedException(); }
		public static float COSI(float t, float period) { throw new NotImplementedException(); }
		public static int ANM(int t, int frames, float speed) { throw new NotImplementedException(); }
		public static float ANMP(float t, int period, float max) { throw new NotImplementedException(); }
		public static Vector2 ROTV2e(Vector2 v, float r) { throw new NotImplementedException(); }
		public static Vector3 ROTV3e(Vector3 v, float r) { throw new NotImplementedException(); }
		public static float Z0(float t) { throw new NotImplementedException(); }
		public static float ZSINV(float t) { throw new NotImplementedException(); }
		public static float ZSINV(float t, float max) { throw new NotImplementedException(); }
		public static float ZSIN(float t, float max = 1) { throw new NotImplementedException(); }
		public static float ZSIN2(float t, float max = 1) { throw new NotImplementedException(); }
		public static float ZSIN3(float t, float max) { throw new NotImplementedException(); }
		public static float ZCOS(float t, float max = 1) { throw new NotImplementedException(); }
		public static float ZLINE(float t, float max = 1) { throw new NotImplementedException(); }
		public static float ZPOW(float t, float max = 1) { throw new NotImplementedException(); }
		public static uint xors() { throw new NotImplementedException(); }
		public static float XORSP() { throw new NotImplementedException(); }
		public static float XORSPS() { throw new NotImplementedException(); }
		public static uint GETRAN2(int a, int b) { throw new NotImplementedException(); }
		public static float RAN(uint ran, int seed) { throw new NotImplementedException(); }
		public static float ranNm(float a, float b) { throw new NotImplementedException(); }
		public static string spr0(int v, int digits, char fill) { throw new NotImplementedException(); }
		public static string spr_after(float v, int digits) { throw new NotImplementedException(); }
		public static int FnSortIntager(int a, int b) { throw new NotImplementedException(); }
		public static float getArrayRealNum(float[] A, float level) { throw new NotImplementedException(); }
		public static float getArrayRealNum(int[] A, float level) { throw new NotImplementedException(); }
		public static int sum(int[] A) { throw new NotImplementedException(); }
		public static void ALLM1(int[] A) { throw new NotImplementedException(); }
		public static int[] makeCountUpArray(int len, int start, int step) { throw new NotImplementedException(); }
		public static T[] makeEmptyArray<T>(int len, T a, T fill) { throw new NotImplementedException(); }
		public static int countNotEmpty<T>(T[] A) { throw new NotImplementedException(); }
		public static int isin<T>(T[] A, T v) { throw new NotImplementedException(); }
		public static void push<T>(ref T[] A, T v) { throw new NotImplementedException(); }
		public static void pushToEmpty<T>(T[] A, T v, int start) { throw new NotImplementedException(); }
		public static void pushToEmptyA<T>(T[] A, T[] B) { throw new NotImplementedException(); }
		public static void shift<T>(ref T[] A, int k) { throw new NotImplementedException(); }
		public static void shiftEmpty<T>(T[] A, int k, int start = 0) { throw new NotImplementedException(); }
		public static void shiftNotInput<T>(T[] A, int k, int start) { throw new NotImplementedException(); }
		public static void shuffle<T>(T[] A, int len) { throw new NotImplementedException(); }
		public static void shuffleEmpty<T>(T[] A) { throw new NotImplementedException(); }
		public static void splice<T>(ref T[] A, int start, int count) { throw new NotImplementedException(); }
		public static void unshift<T>(ref T[] A, T v) { throw new NotImplementedException(); }
		public static void unshiftEmpty<T>(T[] A, T v, int i) { throw new NotImplementedException(); }
		public static void unshiftToEmptyA<T>(T[] A, T[] B) { throw new NotImplementedException(); }
		public static void setSpriteAlpha(SpriteRenderer Spr, float alpha) { throw new NotImplementedException(); }
	}
}
