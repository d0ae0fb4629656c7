/*
 * Turns a host name into a single IP address string. Input shaped like dotted IPv4 is returned
 * unchanged, and names starting with http in any letter case are logged and rejected with null.
 * Any other name is resolved through Dns.GetHostEntry, returning the first address, or null when
 * the lookup throws.
 */
using UnityEngine;
using System;
using System.Net;
using System.Text.RegularExpressions;
using System.Net.NetworkInformation;

/// <summary>
/// 域名解析辅助工具
/// </summary>
public class DNSHelper
{
    /// <summary>
    /// 使用System.Net.Dns对象获取IP列表
    /// </summary>
    /// <param name="hostName"></param>
    /// <returns></returns>
    private static IPAddress[] DoGetHostEntry(string hostName)
    {
        try
        {

            IPHostEntry ipHostEntry = Dns.GetHostEntry(hostName);
            return ipHostEntry.AddressList;
        }
        catch (Exception ex)
        {
            // Every resolution exception is logged and turned into null, so GetHostIp handles it
            // the same way as having no result.
            GlobalUtil.Log("DNSHelper.DoGetHostEntry:" + ex.Message);
            return null;
        }
    }

    /// <summary>
    /// 获取IP
    /// </summary>
    /// <param name="hostName">域名，如果为IP,直接返回IP</param>
    /// <returns>域名IP地址，如果解析失败，返回空字符</returns>
    public static string GetHostIp(string hostName)
    {
        //判断是否为IPv4地址
        bool isIpAddress = Regex.IsMatch(hostName, @"^[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}$");
        // The pattern checks shape only: four dot-separated groups of one to three digits.
        if (isIpAddress)
        {
            //如果是IP地址，直接返回这个IP地址
            return hostName;
        }
        else if (hostName.StartsWith("http", true, null))
        {
            //如果包含Http开头，非法地址,直接返回空
            string msg = string.Format("DNSHelper.GetHostIp: Host {0:s} Error, Don't Contain HTTP", hostName);
            GlobalUtil.Log(msg);
            return null;
        }
        //先尝试调用Dns对象获取域名IP列表
        IPAddress[] addresses = DoGetHostEntry(hostName);

        //判断结果
        if (addresses != null)
        {
            // Only the first address in the resolver's list is used.
            return addresses[0].ToString();
        }
        return null;
    }
}
