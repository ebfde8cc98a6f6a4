/*
 * Builds a rows-by-columns grid mesh over 400 units, with UVs and two triangles per cell. Every
 * frame it jitters each vertex around its home position, making the grid wobble. ExecuteInEditMode
 * makes this also run in the editor. Start must run before Update, because Update writes into mPts
 * by index and uses the mesh Start assigns.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(MeshFilter))]
[ExecuteInEditMode]
[RequireComponent(typeof (MeshRenderer))]
public class TestMesh : MonoBehaviour 
{
	MeshFilter mMeshFilter;
	Mesh mMesh;
	
	public Material mMaterial;
	public int mColumnCount = 10;
	public int mRowCount = 10;
	
	private float mWidth = 400;
	private float mHeight = 400;
	
	/// <summary>
	/// Start and Update share this list, laid out row by row at index i*mColumnCount+j. Changing
	/// mRowCount or mColumnCount after Start makes Update index past its end.
	/// </summary>
	List<Vector3> mPts = new List<Vector3>();
	
	// Use this for initialization
	void Start ()
	{
		Debug.Log("TestMeshStart");
		mMeshFilter = GetComponent<MeshFilter>();
		mMesh = new Mesh();
		mMesh.Clear();
		
		mPts.Clear();
		for( int i = 0; i < mRowCount; i++ )
		{
			for( int j = 0; j < mColumnCount; j++ )
			{
				// With 10 columns each cell is 40 wide, so column j sits at 40*j and the last
				// column is at 360, not 400.
				float mUnitW = 400 / (float)mColumnCount;
				float mUnitH = 400 / (float)mRowCount;
				float vecX = mUnitW * j;
				float vecY = mUnitH * i;
				
				mPts.Add(new Vector3(vecX, vecY, 0));
			}
		}
		
		List<Vector2> mUvs = new List<Vector2>();
		for( int i = 0; i < mRowCount; i++ )
		{
			for( int j = 0; j < mColumnCount; j++ )
			{
				// UVs follow the same steps, so with 10 columns u runs from 0 to 0.9.
				Vector2 mUv = new Vector2( 1.0f/(float)mColumnCount*j, 1.0f/(float)mRowCount*i);
				mUvs.Add(mUv);
			}
		}
				
		List<int> mTris = new List<int>();
		// Cells lie between neighbouring rows and columns, so a 10×10 grid gives 9×9 cells, or 162
		// triangles and 486 indices.
		for( int i = 0; i < mRowCount-1; i++ )
		{
			for( int j = 0; j < mColumnCount-1; j++ )
			{
				// Each cell is split along its diagonal into two triangles:
				// (i,j),(i,j+1),(i+1,j+1) and (i,j),(i+1,j+1),(i+1,j).
				mTris.Add( j + i*mColumnCount  );
				mTris.Add( j + i*mColumnCount + 1 );
				mTris.Add( j + (i+1)*mColumnCount + 1 );

				mTris.Add( j + i*mColumnCount );
				mTris.Add( j + (i+1)*mColumnCount + 1 );
				mTris.Add( j + (i+1)*mColumnCount );
			}	
		}
		
		// Vertices are assigned before triangles because Unity rejects triangle indices beyond the
		// current vertex count.
		mMesh.vertices = mPts.ToArray();
		mMesh.triangles = mTris.ToArray();
		mMesh.uv = mUvs.ToArray();
		mMeshFilter.sharedMesh = mMesh;
	}
	
	// Update is called once per frame
	void Update () 
	{
		for( int i = 0; i < mRowCount; i++ )
		{
			for( int j = 0; j < mColumnCount; j++ )
			{
				float mUnitW = 400 / (float)mColumnCount;
				float mUnitH = 400 / (float)mRowCount;
				float vecX = mUnitW * j;
				float vecY = mUnitH * i;
				
				// Each vertex moves at most a third of a cell, so two neighbours stay at least a
				// third of a cell apart and never cross.
				vecX += Random.Range(-mUnitW/3.0f, mUnitW/3.0f);
				vecY += Random.Range(-mUnitH/3.0f, mUnitH/3.0f);
				
				mPts[i*mColumnCount+j] = new Vector3(vecX, vecY, 0);
			}
		}
		// Only positions are replaced; triangles and UVs from Start stay as they are.
		mMeshFilter.sharedMesh.vertices = mPts.ToArray();
	}
}
