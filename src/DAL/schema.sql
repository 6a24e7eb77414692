-- 表名与列名同 NewMem.Model 的类名与属性名
CREATE TABLE IF NOT EXISTS WxResponseAuthorizerToken (
    CompanyCode text PRIMARY KEY,
    authorizer_access_token text
);
CREATE TABLE IF NOT EXISTS WxResponseComponentToken (
    AppId text PRIMARY KEY,
    component_access_token text,
    expires_in integer,
    DateAdded timestamp
);
CREATE TABLE IF NOT EXISTS WxResponseAuthEventReceiveMSG (
    AppId text PRIMARY KEY,
    ComponentVerifyTicket text,
    DateAdded timestamp
);
