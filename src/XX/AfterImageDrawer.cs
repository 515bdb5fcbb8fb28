/*
 * Keeps a fading trail of earlier copies of another mesh, all merged into one mesh on this object.
 * Alloc sizes a ring of snapshot slots and a colour ramp, and initAfterImage names the source mesh
 * and the transform whose position offsets each copy. runDraw counts frames and calls CopyFromMesh
 * every fine_time frames. CopyFromMesh drops the oldest slot, recolours older copies toward
 * ColorOut and appends the newest copy in col_s. updateForMeshRenderer then pushes the live part
 * of the shared vertex, UV, colour and index arrays into MyMesh.
 */
using UnityEngine;
using System;

namespace XX
{
	public class AfterImageDrawer : MonoBehaviour
	{
		[SerializeField] private Material Mtr;
        [SerializeField] private Color32 ColorIn;
        [SerializeField] private Color32 ColorOut;
        public int size;
        public int fine_time = 3;
        public C32 col_s;
        public C32 col_e;
        private Color32[] ACol;
        private MeshFilter autoFineMeshFrom_;
        private Transform TrsForMesh;
		private MeshFilter Mf;
		private MeshRenderer MRD;
		private Mesh MyMesh;
		private int tx_i;
		private int t;
		private Vector3[] AVertice;
		private Vector2[] AUv;
        private Color32[] AMeshCol;
		private int[] Atri;
		private int ver_i, tri_i;
		private int[] Aver_added, Atri_added;
		/// <summary>
		/// The material is rebuilt from the serialized material's shader, so setting a texture in
		/// initAfterImage changes only this instance. OnDestroy destroys both objects created here.
		/// </summary>
		public void Awake()
		{
			col_s = new C32(ColorIn);
            col_e = new C32(ColorOut);
            MyMesh = new Mesh();
			Mtr = new Material(Mtr.shader);
            Mf = MeshDrawer.makeNormalMeshRendererAndFilter(this.gameObject, Mtr);
			MRD = GetComponent<MeshRenderer>();
			Mf.mesh = MyMesh;
		}
		/// <summary>
		/// Must run before CopyFromMesh, because Clear allocates the per-slot buffers from size.
		/// </summary>
		public void Alloc(int _size=0){
			if (_size > 0) size = _size;
			tx_i = 0;
			size = X.Mx(size, 2);
			t = fine_time;
			// One colour for each older slot, with the ratio rising by age. With size 4, ACol[0],
			// ACol[1] and ACol[2] blend at 0.5, 0.75 and 1.0, so the oldest kept copy gets col_e
			// in full.
			ACol = new Color32[size-1];
			for (int i = size-2; i >= 0; i--) {
				ACol[i] = MTRX.cola.Set(col_s).blend(col_e, (float)(i+2)/size).C;
			}
			this.Clear();
		}
		public void Clear(){
			this.enabled = false;
			this.MyMesh.Clear();
            this.gameObject.SetActive(false);
            this.ver_i = this.tri_i = 0;
            // Start with room for one quad (4 vertices, 6 indices) per slot. CopyFromMesh enlarges
            // the arrays when a snapshot needs more.
            this.AVertice = new Vector3[this.size * 4];
            this.AUv = new Vector2[this.size * 4];
            this.AMeshCol = new Color32[this.size*4];
            this.Atri = new int[this.size * 6];
            this.ver_i = this.tri_i = 0;
            this.tx_i = 0;
            this.Aver_added = new int[this.size];
            this.Atri_added = new int[this.size];
            this.quitAfterImage();
		}
        /// <summary>
        /// Each call fills one ring slot. Snapshots are appended in order, so the oldest slot's
        /// vertices and indices always sit at the front of the arrays.
        /// </summary>
        public void CopyFromMesh(Mesh _Mesh) {
            // Resets the countdown. runDraw keeps its own next value so the catch-up loop there
            // still counts.
            t = fine_time;
            tx_i++;
            int fine_k = tx_i;
            // Once the ring has wrapped, the slot being reused holds the oldest snapshot. Its data
            // is shifted off the front, and every remaining index is lowered by that slot's vertex
            // count so triangles still point at the same vertices.
            if (fine_k >= this.size) {
                fine_k %= this.size;
                int thisv = this.Aver_added[fine_k];
                int thist = this.Atri_added[fine_k];
                X.shiftNotInput<Vector3>(AVertice, thisv, 0);
                X.shiftNotInput<Vector2>(AUv, thisv, 0);
                X.shiftNotInput<Color32>(AMeshCol, thisv, 0);
                X.shiftNotInput<int>(Atri, thist,0);
                this.ver_i -= thisv;
                this.tri_i -= thist;
                for (int i = 0; i < tri_i; i++) Atri[i] -= thisv;
            }
            // Recolours from the end of the data backwards, before the new copy is appended. With
            // size 4 and tx_i 5, fine_k is 1, and slots 0, 3 and 2 get ACol[0], ACol[1] and
            // ACol[2].
            int aftlen = X.Mn(this.size, tx_i);
            int mix = this.ver_i;
            for (int i = 1; i < aftlen; i++) {
                int j = fine_k - i;
                if (j < 0) j += this.size;
                int maxp = this.Aver_added[j];
                Color32 imgcol = this.ACol[i - 1];
                for (int p = 0; p < maxp; p++)
                    this.AMeshCol[--mix] = imgcol;
            }


			// A null mesh still uses up a slot with zero vertices, so the trail keeps ageing and
			// empties out. runDraw hides the object once ver_i reaches 0.
			if(_Mesh == null){
				this.Aver_added[fine_k] = this.Atri_added[fine_k] = 0;
				return;
            }

			int newv = _Mesh.vertices.Length;
			int newt = _Mesh.triangles.Length;

			int nextmaxv = newv + ver_i;
			int nextmaxt = newt + tri_i;
			this.Aver_added[fine_k] = newv;
			this.Atri_added[fine_k] = newt;
            // Copies are stored in this object's mesh space, shifted by the source transform's
            // position at capture time.
            Vector3 offset = TrsForMesh != null ? TrsForMesh.position : new Vector3(0, 0, 0);

			if(nextmaxv >= AVertice.Length){

				System.Array.Resize<Vector3>(ref AVertice, nextmaxv);
                System.Array.Resize<Vector2>(ref AUv, nextmaxv);
                System.Array.Resize<Color32>(ref AMeshCol, nextmaxv);
			}
			if(nextmaxt >= Atri.Length){
				System.Array.Resize<int>(ref Atri, nextmaxt);
			}

			// Indices are offset by ver_i before the vertices are appended, so they address the
			// new block. The source mesh needs one UV per vertex.
			for(int i = 0; i < newt; i++){
				Atri[tri_i++] = ver_i + _Mesh.triangles[i];
			}
			for(int i = 0; i < newv; i++){
				AVertice[ver_i] = _Mesh.vertices[i] + offset;
				AUv[ver_i] = _Mesh.uv[i];
                AMeshCol[ver_i] = col_s.C;
				ver_i++;
			}
			if (!this.enabled) { this.enabled = true; this.gameObject.SetActive(true); }
        }
		/// <summary>
		/// fcnt is the number of frames that have passed. If fine_time is 3, t is 1 and fcnt is 5,
		/// t becomes -4, and the loop takes snapshots at -1 and then 2. Returns whether anything is
		/// drawn this frame.
		/// </summary>
		public bool runDraw(int fcnt = 1){
			if(this.enabled == false) return false;
            t -= fcnt;
			bool drawing = false;
			if(t <= 0){
				while(t <= 0){
					int next_t = t + fine_time;
                    CopyFromMesh(this.autoFineMeshFrom_ != null ? this.autoFineMeshFrom_.mesh : null);
					t = next_t;
				}
				if(ver_i <= 0){
					this.enabled = false;
					this.gameObject.SetActive(false);
				}else{
					drawing = true;
				}
			}else{
				drawing = true;
			}
			if(drawing){
				this.updateForMeshRenderer();
			}
			return drawing;
		}
		public void OnDestroy(){
			this.Clear();
			Destroy(this.MyMesh);
			Destroy(this.Mtr);
		}

        /// <summary>
        /// If the trail is not running, one snapshot is taken at once. That snapshot enables the
        /// component, and runDraw takes over from there.
        /// </summary>
        public void initAfterImage(MeshFilter _CopyMeshFrom, Transform _MeshTrs, Texture2D _tex) {
            autoFineMeshFrom_ = _CopyMeshFrom;
            TrsForMesh = _MeshTrs;
            if (!this.enabled && autoFineMeshFrom_ != null) CopyFromMesh(autoFineMeshFrom_.mesh);
            this.Mtr.mainTexture = _tex;
        }
		public void quitAfterImage(){
            autoFineMeshFrom_ = null;
            TrsForMesh = null;
		}
		/// <summary>
		/// Clearing first stops new vertex data from meeting old triangle indices. Vertices are set
		/// before triangles because Unity checks indices against the current vertex count.
		/// </summary>
		public void updateForMeshRenderer(){
			this.MyMesh.Clear();
			// When the buffers are exactly full they are handed over whole. Otherwise only the
			// first ver_i entries are copied out.
			if(this.ver_i == AVertice.Length){
                this.MyMesh.vertices = AVertice;
                this.MyMesh.uv = AUv;
                this.MyMesh.colors32 = AMeshCol;
			}else{
				Vector3[] aver = new Vector3[this.ver_i];
				System.Array.Copy(AVertice, aver, this.ver_i);
				this.MyMesh.vertices = aver;
				Vector2[] auv = new Vector2[this.ver_i];
				System.Array.Copy(AUv, auv, this.ver_i);
				this.MyMesh.uv = auv;
                Color32[] acol = new Color32[this.ver_i];
                System.Array.Copy(AMeshCol, acol, this.ver_i);
                this.MyMesh.colors32 = acol;
			}


			if(this.tri_i == Atri.Length){
				this.MyMesh.triangles = Atri;
			}else{
				int[] atri = new int[this.tri_i];
				System.Array.Copy(Atri, atri, this.tri_i);
				this.MyMesh.triangles = atri;
			}
			this.MyMesh.RecalculateNormals();
			this.MyMesh.RecalculateBounds();
		}
	}
}
