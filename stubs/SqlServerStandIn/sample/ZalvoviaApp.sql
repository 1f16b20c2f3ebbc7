-- Sample database for the stand-in, to pick as a data set's Zalvovia database or as the Evolution
-- common database.
CREATE TABLE Info (Name VARCHAR(50) NOT NULL)
GO
INSERT INTO Info (Name) VALUES ('Zalvovia sample database');
GO
