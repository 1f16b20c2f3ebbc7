-- Sample tenants for the stand-in's Xero cache database (made with 003's XeroCacheSchema.sql first).
INSERT INTO Tenants (XeroTenantID, TenantName, XeroAPIClientID) VALUES ('7a1d0c52-0001', 'Zalvovia Demo Company', 'XERO-CLIENT-1');
INSERT INTO Tenants (XeroTenantID, TenantName, XeroAPIClientID) VALUES ('7a1d0c52-0002', 'Zalvovia Holdings', 'XERO-CLIENT-1');
INSERT INTO Tenants (XeroTenantID, TenantName, XeroAPIClientID) VALUES ('9b3e4f61-0003', 'Other Client Organisation', 'XERO-CLIENT-2');
GO
