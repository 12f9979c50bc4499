/*
 * Each Update takes at most one frame, from the SuperSensor repository or else from HmiInterface.
 * It draws the frame as two meshes and a pose, publishes it on UpdateSdkFrameData, and returns it
 * to SdkFrameDataPool. InitComponent must run before OnInitialized, which uses the child objects
 * it creates and finds under parent. OnInitialized applies the current ConfigGlobal values once,
 * and the handlers registered in AddEvent apply them again whenever they change. Frames that stop
 * coming produce a single timeout notice on the same event name.
 */
using System;
using System.Collections.Generic;
using Assets.Libs.Core;
using Assets.Libs.Core.Base.Presenters;
using Assets.Libs.Util.Event;
using Assets.Plugins.SensorSdk.Scripts;
using Assets.Scrips.Modules.RsConfig;
using Assets.Scrips.Modules.RsModules.Repository.SuperSensor;
using Assets.Scrips.Modules.RsNet.Hmi;
using Assets.Scrips.Modules.RsNet.Hmi.Data;
using UnityEngine;

namespace Assets.Scrips.Modules.RsModules.LevelModules.HmiDebug.Presenters.HmiDebug.SensorSdk
{
    /// <summary>
    /// Draws each new SDK frame under its root: the frame cloud, the SLAM ring, the triangles and
    /// the pose marker. Each frame is then sent with UpdateSdkFrameData and handed back to the pool.
    /// </summary>
    public class SensorSdkFramePresenter : BaseFramePresenter
    {
        // With no new frame for this long, listeners are told once that the data timed out.
        private const int FrameTimeoutMs = 1000;

        /// <summary>
        /// Draws each frame's SLAM points; its event registration follows this presenter's AddEvent
        /// and RemoveEvent.
        /// </summary>
        private readonly SlamPointCloudParent _slamPointCloudParent = new SlamPointCloudParent();

        /// <summary>
        /// Scratch lists refilled for each frame; SetMesh copies them into whichever mesh it is
        /// given, so the triangle mesh reuses the vertices left by the point pass.
        /// </summary>
        private readonly List<Vector3> _vertices = new List<Vector3>();
        private readonly List<Color32> _colors = new List<Color32>();
        private readonly List<int> _indices = new List<int>();

        private Material _material;
        private Mesh _frameMesh;
        private Mesh _triangleMesh;
        private GameObject _framePointCloud;
        private GameObject _coordinateAxis;
        private Transform _pose;

        /// <summary>
        /// Tick of the last frame seen, or of initialisation; together with _isTimeout it makes the
        /// timeout notice fire once per gap.
        /// </summary>
        private int _lastFrameTick;
        private bool _isTimeout;

        protected override void InitComponent()
        {
            // Kept because OnPointStyleChange sets its point size and tint; the triangle material
            // gets no such updates.
            _material = new Material(Shader.Find("Custom/PointCloudFog"));
            _frameMesh = CreateMesh("FramePointCloud", _material);
            // Find returns the child CreateMesh has just added under parent, unless parent already
            // has an earlier child of that name.
            _framePointCloud = parent.Find("FramePointCloud").gameObject;
            _triangleMesh = CreateMesh("Triangles", new Material(Shader.Find("Unlit/VertexRender")));
            _pose = parent.Find("Pose");
            _coordinateAxis = parent.Find("CoordinateAxis").gameObject;
            _slamPointCloudParent.Init(parent.Find("SlamPointCloud"));
        }

        protected override void OnInitialized()
        {
            // Starting the clock here makes a level that never receives frames report the timeout
            // about a second after start.
            _lastFrameTick = Environment.TickCount;
            // The current settings are applied once here, since the handlers only run when their
            // events fire.
            UpdateFramePointCloudEnableChange();
            OnShowCoordinateAxisChange();
            OnPointStyleChange();
        }

        protected override void AddEvent()
        {
            _slamPointCloudParent.AddEvent();
            EventDispatcher.AddEventListener("UpdateFramePointCloudEnableChange", UpdateFramePointCloudEnableChange);
            EventDispatcher.AddEventListener("OnShowCoordinateAxisChange", OnShowCoordinateAxisChange);
            EventDispatcher.AddEventListener("OnPointSizeChange", OnPointStyleChange);
            // Both sliders share one handler that rewrites size and tint together; RemoveEvent
            // must pass the same names and method, or the handlers stay registered.
            EventDispatcher.AddEventListener("OnBrightnessChange", OnPointStyleChange);
        }

        protected override void RemoveEvent()
        {
            _slamPointCloudParent.RemoveEvent();
            EventDispatcher.RemoveEventListener("UpdateFramePointCloudEnableChange", UpdateFramePointCloudEnableChange);
            EventDispatcher.RemoveEventListener("OnShowCoordinateAxisChange", OnShowCoordinateAxisChange);
            EventDispatcher.RemoveEventListener("OnPointSizeChange", OnPointStyleChange);
            EventDispatcher.RemoveEventListener("OnBrightnessChange", OnPointStyleChange);
        }

        protected override void PreDispose()
        {
        }

        /// <summary>
        /// Takes at most one frame per call: the repository keeps only the newest one.
        /// </summary>
        public override void Update()
        {
            // HmiInterface is asked only when the repository returns null.
            SdkFrameData frame = Singleton<SuperSensorRepository>.Instance.Rendering.GetFrameData() ??
                                 Singleton<HmiInterface>.Instance.GetFrameData();
            if (frame == null)
            {
                // Example: the last frame came at tick 5000. At 6001 the gap is 1001 ms, so the
                // notice fires once with a null frame and true, then stays quiet until a frame
                // clears _isTimeout.
                if (!_isTimeout && Environment.TickCount - _lastFrameTick > FrameTimeoutMs)
                {
                    _isTimeout = true;
                    // The explicit type arguments give the same Action<SdkFrameData, bool> type as
                    // the normal send below, which EventDispatcher requires for one name.
                    EventDispatcher.TriggerEvent<SdkFrameData, bool>("UpdateSdkFrameData", null, true);
                }

                return;
            }

            _lastFrameTick = Environment.TickCount;
            _isTimeout = false;

            if (frame.pointCloudValid)
            {
                RenderFramePointCloud(frame);
            }

            // Passed by ref, so the frame sent and recycled below is whatever this call leaves in
            // the variable.
            _slamPointCloudParent.RenderFrame(ref frame);

            if (frame.positionValid)
            {
                // Y is negated as for the points, so the marker sits in the cloud's space.
                _pose.localPosition = new Vector3(frame.position.x, -frame.position.y, frame.position.z);
            }

            // Listeners run synchronously before Recycle hands the frame back to SdkFrameDataPool,
            // so they should copy anything they keep.
            EventDispatcher.TriggerEvent("UpdateSdkFrameData", frame, false);
            Singleton<SdkFrameDataPool>.Instance.Recycle(frame);
        }

        /// <summary>
        /// Every point becomes a vertex, so the triangle indices of the frame address them; only
        /// valid points are drawn.
        /// </summary>
        private void RenderFramePointCloud(SdkFrameData frame)
        {
            _vertices.Clear();
            _colors.Clear();
            _indices.Clear();
            // Example: points A, B and C with B invalid give three vertices but point indices 0
            // and 2, so B is hidden while a triangle index of 2 still means C.
            for (var i = 0; i < frame.pointCloudLength; i++)
            {
                SdkPoint point = frame.points[i];
                _vertices.Add(new Vector3(point.x, -point.y, point.z));
                _colors.Add(new Color32(point.r, point.g, point.b, 255));
                if (point.Valid())
                {
                    _indices.Add(i);
                }
            }

            SetMesh(_frameMesh, MeshTopology.Points);

            // Without valid triangles, the triangle mesh keeps what the last frame with triangles
            // set.
            if (!frame.trianglesValid)
            {
                return;
            }

            // The point indices are already in the point mesh, so the list is refilled with
            // triangle indices.
            _indices.Clear();
            for (var i = 0; i < frame.trianglesLength; i++)
            {
                _indices.Add(frame.triangles[i]);
            }

            SetMesh(_triangleMesh, MeshTopology.Triangles);
        }

        private void SetMesh(Mesh mesh, MeshTopology topology)
        {
            // Clearing first drops the old indices, so fewer vertices than last frame cannot clash
            // with indices past the new end.
            mesh.Clear();
            mesh.SetVertices(_vertices);
            mesh.SetColors(_colors);
            // ToArray copies the list for this array overload; submesh 0 is the only one.
            mesh.SetIndices(_indices.ToArray(), topology, 0);
        }

        private Mesh CreateMesh(string meshName, Material material)
        {
            Transform child = new GameObject(meshName)
            {
                layer = LayerMask.NameToLayer("PostProcessing"),
            }.transform;
            // worldPositionStays false puts the child at parent's local origin, so mesh
            // coordinates are in parent's space.
            child.SetParent(parent, false);
            // UInt32 indices allow more than 65535 vertices, which a dense cloud can exceed.
            var mesh = new Mesh { indexFormat = UnityEngine.Rendering.IndexFormat.UInt32 };
            child.gameObject.AddComponent<MeshFilter>().mesh = mesh;
            child.gameObject.AddComponent<MeshRenderer>().sharedMaterial = material;
            return mesh;
        }

        private void UpdateFramePointCloudEnableChange()
        {
            _framePointCloud.SetActive(Singleton<ConfigGlobal>.Instance.enableFramePointCloud);
        }

        private void OnShowCoordinateAxisChange()
        {
            _coordinateAxis.SetActive(Singleton<ConfigGlobal>.Instance.ShowCoordinateAxis);
        }

        /// <summary>
        /// The frame cloud follows the point size and brightness sliders, as the SLAM ring does.
        /// </summary>
        private void OnPointStyleChange()
        {
            var configGlobal = Singleton<ConfigGlobal>.Instance;
            _material.SetFloat("_PointSize", configGlobal.pointSize);
            // Color.white times brightness scales all four channels, alpha included: 0.5 gives
            // (0.5, 0.5, 0.5, 0.5).
            _material.SetColor("_Tint", Color.white * configGlobal.brightness);
        }
    }
}
