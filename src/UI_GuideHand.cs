/*
 * Mirrors the hand to stay on screen: x scale goes negative when screen x plus m_size passes the
 * visible right edge, y scale when screen y minus m_size is below zero.
 */
using UnityEngine;

public class UI_GuideHand : MonoBehaviour
{
    public float m_size;
    public Transform m_hand;

    public void AdaptiveRotation()
    {
        Vector2 _pos = UICamera.mainCamera.WorldToScreenPoint(transform.position);

        Rect _rect = UI_Manager.VisibleRect;

        var _handScale = m_hand.localScale;

        float _absX = Mathf.Abs(_handScale.x);

        int _symbolX = _pos.x + m_size > _rect.xMax ? -1 : 1;

        _handScale.x = _absX * _symbolX;

        float _absY = Mathf.Abs(_handScale.y);

        int _symbolY = _pos.y - m_size< 0 ? -1 : 1;

        _handScale.y = _absY * _symbolY;

        m_hand.localScale = _handScale;
    }
}
