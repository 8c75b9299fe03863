/*
 * Rotates an avatar about the Y axis while the player drags it, and eases it back to
 * m_autoRotateAngle after m_autoRotateDelay idle seconds. A press on m_trigger starts a drag, and
 * any left-button release ends it. Update then chooses one of three states in order: dragging,
 * auto-rotating back, or waiting for the resume time. StopRotation and the AutoRotateAngle setter
 * snap the avatar straight to the rest angle.
 */
using UnityEngine;

/** @brief 用于调整主角头像的旋转角度与位置，响应玩家对于头像的拖动 */
public class UI_AvatarDragging : MonoBehaviour
{
	public UIEventTrigger	m_trigger;
	
	[Space(10.0f)]
	public float			m_rotateSpeed		= 0.5f;				///< 每像素移动对应的旋转角度值
	public float			m_autoRotateDelay	= 6f;				///< 自动复位所需要的空闲时间
	public float			m_autoRotateAngle;						///< 自动复位目标的旋转角度值
	public float			m_autoRotateLerp	= 2f;				///< 自动复位的插值系数
	public bool				ForceControl;							///< 强制忽略自动回正

	// Current rotate angle
	private	float			_currentAngle;
	// 前一次的转角
	private float			_backAngle;
	// 目标转角，用于弹回
	private float			_targetAngle;

	// 是否处于拖拽状态
	private bool			_isDragging			= false;

	// 是否允许自动回正
	private bool			_autoRotateEnable	= false;
	// 自动回正的计时器
	private float			_countToResume;
	// 鼠标按下点的位置
	private Vector2			_mousePositionBegin;

	#region Property

	public float			CurrentAngle
	{
		get
		{
			return _currentAngle;
		}
		set
		{
			_currentAngle				= value;
		}
	}

	public bool				AutoRotateEnable
	{
		get
		{
			return _autoRotateEnable;
		}
		set
		{
			_autoRotateEnable			= value;
		}
	}

	public bool				IsDragging
	{
		get
		{
			return _isDragging;
		}
	}

	public float			AutoRotateAngle
	{
		get
		{
			return m_autoRotateAngle;
		}
		set
		{
			m_autoRotateAngle			= value;
			// Setting the target as well as the current angle means an ongoing auto-rotation has
			// nothing left to move toward.
			_currentAngle				= _targetAngle	= m_autoRotateAngle;
			this.transform.rotation		= Quaternion.AngleAxis(_currentAngle, Vector3.up);
		}
	}

	#endregion


	#region MonoBehaviour

	private void Awake()
	{
		// Assign event handle
		EventDelegate.Add(m_trigger.onPress,	new EventDelegate.Callback(OnAvatarClick));
	}

	private void Start()
	{
	}

	/// <summary>
	/// Only records the press; the angle itself is applied each frame in Update until the mouse
	/// button is released.
	/// </summary>
	void OnAvatarClick()
	{
		_isDragging			= true;

		// Cache mouse position
		_mousePositionBegin	= Input.mousePosition;

		_autoRotateEnable	= false;
	}

	private void Update()
	{
		// 若自动回正计时器过期，则生成一个差量的目标角度值，将转角插值到该角度
		if (Input.GetMouseButtonUp(0))
		{
			_isDragging	= false;

			if (!_autoRotateEnable)
			{
				// The release reads the angle back from the transform, so the next drag continues
				// from where the avatar was left.
				_currentAngle	= -this.transform.rotation.eulerAngles.y;
				// 设定自动回正计时器
				if (_currentAngle != m_autoRotateAngle && _currentAngle != 360f + m_autoRotateAngle)
				{
					// A _countToResume of 0 means no resume is pending; StopRotation resets it to
					// 0 so the wait branch does not fire again.
					_countToResume	= Time.time + m_autoRotateDelay;
				}
			}
		}

		if (_isDragging)
		{
			// 接收鼠标拖拽输入，转动主角头像
			// 玩家进行响应拖拽操作时，禁用自动回正
			_backAngle		= (Input.mousePosition.x - _mousePositionBegin.x) * m_rotateSpeed + _currentAngle;
			this.transform.rotation	= Quaternion.AngleAxis(-_backAngle, Vector3.up);
		}
		// 回正过程
		else if (_autoRotateEnable)
		{
			// 进入插值，但是到达了目标角度后就停止，这样玩家就可以立即响应拖拽
			float	offset	= Mathf.Abs(_currentAngle - _targetAngle);
			if (offset > 0.1f || offset < -0.1f)
			{
				_currentAngle	= Mathf.LerpAngle(_currentAngle, _targetAngle, m_autoRotateLerp * Time.deltaTime);
			}
			else
			{
				StopRotation();
			}

			this.transform.rotation	= Quaternion.AngleAxis(-_currentAngle, Vector3.up);
		}
		else if (!ForceControl && _countToResume != 0f && Time.time > _countToResume)
		{
			_autoRotateEnable	= true;
			_targetAngle		= m_autoRotateAngle;
		}
	}

	#endregion

	public void StopRotation()
	{
		_autoRotateEnable		= false;
		_isDragging				= false;
		_currentAngle			= m_autoRotateAngle;
		_targetAngle			= m_autoRotateAngle;
		_countToResume			= 0;
		this.transform.rotation	= Quaternion.AngleAxis(m_autoRotateAngle, Vector3.up);
	}
}
