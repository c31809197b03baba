/*
 * Contract for an email: sender, subject, body, icon, creation day and time, read state, inbox
 * visibility, and positive and negative actions.
 */
using UnityEngine;

public interface IEmail
{
    string GetFrom();
    string GetSubject();
    string GetBody();
    Sprite GetIcon();
    int GetCreationDay();
    long GetCreationTime();
    bool IsUnread();
    void OnRead();
    bool ShowInInbox();
    void UpdateCompletion();
    string GetPositiveAction();
    string GetNegativeAction();
    void OnPositiveAction();
    void OnNegativeAction();
}
