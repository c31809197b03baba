/*
 * Serializable data holder grouping an id, cost, rrp, delivery value and a saved computer.
 */
using System;

[Serializable()]
public class Offer
{
    public string m_id;
    public int m_cost;
    public int m_rrp;
    public int m_delivery;
    public ComputerSave m_computer;
}
