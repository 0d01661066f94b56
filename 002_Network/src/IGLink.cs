/*
 * Contracts for a login service (setup, login, logout, status, profile) and for reporting new and
 * paying users.
 */
using UnityEngine;

public interface IGLinkRenlarenId
{
    void init(string clientId, string clientSecret);
    void login();
    void logout();
    bool isLogin();
    void getProfile();
}

public interface IGLinkStatistics
{
    void sendNewUser(string gameUserId, string market);
    void sendPayUser(string gameUserId, double pay, string productCode, string currency, string market);
}
