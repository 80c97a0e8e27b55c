/*
 * Keeps a BasicMesh2D the same size as the RectTransform on its object, comparing them every frame
 * and rebuilding the mesh only when width or height differ.
 */
using Modules.Mesh;
using UnityEngine;

namespace Modules.Mesh
{
	[ExecuteInEditMode]
	[RequireComponent(typeof(BasicMesh2D))]
	public class MeshRectTransformFitter : MonoBehaviour
	{
		private RectTransform rectTransform;
		private BasicMesh2D mesh2D;

		private void Awake()
		{
			rectTransform = GetComponent<RectTransform>();
			mesh2D = GetComponent<BasicMesh2D>();
		}

		private void Update()
		{
			// A RectTransform isn't required, so without one the component does nothing.
			if ((rectTransform == null) || (mesh2D == null))
			{
				return;
			}

			if ((rectTransform.rect.width != mesh2D.Width) || (rectTransform.rect.height != mesh2D.Height))
			{
				mesh2D.SetWidth(rectTransform.rect.width);
				mesh2D.SetHeight(rectTransform.rect.height);
				mesh2D.GenerateMesh();
			}
		}
	}
}
